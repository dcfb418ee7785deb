namespace AldaVio
{
    partial class OpenFile
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenFile));
            this.lblTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbFileList = new System.Windows.Forms.ComboBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbMatterList = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnMatterInfo = new System.Windows.Forms.Button();
            this.gridRevisionList = new System.Windows.Forms.DataGridView();
            this.Filename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Memo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Bates = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Owner = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CheckinDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbDocSubTypeList = new System.Windows.Forms.ComboBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSubtype = new System.Windows.Forms.Label();
            this.cbDocTypeList = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRevisionList)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(15, 27);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(322, 17);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Type keyword and hit \"Enter\" key to search";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 135);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(417, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select file (email attachments are excluded from the list)";
            // 
            // cmbFileList
            // 
            this.cmbFileList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
            this.cmbFileList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileList.Enabled = false;
            this.cmbFileList.FormattingEnabled = true;
            this.cmbFileList.Location = new System.Drawing.Point(17, 157);
            this.cmbFileList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmbFileList.Name = "cmbFileList";
            this.cmbFileList.Size = new System.Drawing.Size(829, 25);
            this.cmbFileList.TabIndex = 3;
            this.cmbFileList.SelectedIndexChanged += new System.EventHandler(this.cmbFileList_SelectedIndexChanged);
            this.cmbFileList.Enter += new System.EventHandler(this.cmbFileList_Enter);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(119, 384);
            this.btnOpen.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(175, 28);
            this.btnOpen.TabIndex = 4;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(459, 384);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(175, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbMatterList
            // 
            this.cbMatterList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cbMatterList.Location = new System.Drawing.Point(20, 53);
            this.cbMatterList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbMatterList.Name = "cbMatterList";
            this.cbMatterList.Size = new System.Drawing.Size(780, 25);
            this.cbMatterList.TabIndex = 8;
            this.cbMatterList.SelectedIndexChanged += new System.EventHandler(this.cbMatterList_SelectedIndexChanged);
            this.cbMatterList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.cbMatterList_PreviewKeyDown);
            this.cbMatterList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cbMatterList_KeyUp);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnMatterInfo);
            this.groupBox1.Controls.Add(this.gridRevisionList);
            this.groupBox1.Controls.Add(this.cbDocSubTypeList);
            this.groupBox1.Controls.Add(this.lblVersion);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lblSubtype);
            this.groupBox1.Controls.Add(this.cbDocTypeList);
            this.groupBox1.Controls.Add(this.lblType);
            this.groupBox1.Controls.Add(this.lblTitle);
            this.groupBox1.Controls.Add(this.cbMatterList);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnOpen);
            this.groupBox1.Controls.Add(this.cmbFileList);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(16, 15);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Size = new System.Drawing.Size(867, 432);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Open Files Related to Matter";
            // 
            // btnMatterInfo
            // 
            this.btnMatterInfo.AutoEllipsis = true;
            this.btnMatterInfo.Enabled = false;
            this.btnMatterInfo.Image = ((System.Drawing.Image)(resources.GetObject("btnMatterInfo.Image")));
            this.btnMatterInfo.Location = new System.Drawing.Point(815, 52);
            this.btnMatterInfo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnMatterInfo.Name = "btnMatterInfo";
            this.btnMatterInfo.Size = new System.Drawing.Size(32, 28);
            this.btnMatterInfo.TabIndex = 27;
            this.btnMatterInfo.UseVisualStyleBackColor = true;
            this.btnMatterInfo.Click += new System.EventHandler(this.btnMatterInfo_Click);
            // 
            // gridRevisionList
            // 
            this.gridRevisionList.AllowUserToAddRows = false;
            this.gridRevisionList.AllowUserToDeleteRows = false;
            this.gridRevisionList.AllowUserToOrderColumns = true;
            this.gridRevisionList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridRevisionList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Filename,
            this.Memo,
            this.Bates,
            this.Owner,
            this.CheckinDate,
            this.FileDate});
            this.gridRevisionList.Enabled = false;
            this.gridRevisionList.Location = new System.Drawing.Point(16, 227);
            this.gridRevisionList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gridRevisionList.MultiSelect = false;
            this.gridRevisionList.Name = "gridRevisionList";
            this.gridRevisionList.ReadOnly = true;
            this.gridRevisionList.RowTemplate.Height = 24;
            this.gridRevisionList.RowTemplate.ReadOnly = true;
            this.gridRevisionList.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridRevisionList.Size = new System.Drawing.Size(831, 139);
            this.gridRevisionList.TabIndex = 25;
            this.gridRevisionList.Visible = false;
            // 
            // Filename
            // 
            this.Filename.DataPropertyName = "Filename";
            this.Filename.HeaderText = "Filename";
            this.Filename.Name = "Filename";
            this.Filename.ReadOnly = true;
            // 
            // Memo
            // 
            this.Memo.DataPropertyName = "FileDescription";
            this.Memo.HeaderText = "Memo";
            this.Memo.Name = "Memo";
            this.Memo.ReadOnly = true;
            // 
            // Bates
            // 
            this.Bates.DataPropertyName = "BatesStamp";
            this.Bates.HeaderText = "Bates";
            this.Bates.Name = "Bates";
            this.Bates.ReadOnly = true;
            // 
            // Owner
            // 
            this.Owner.DataPropertyName = "StaffName";
            this.Owner.HeaderText = "Owner";
            this.Owner.Name = "Owner";
            this.Owner.ReadOnly = true;
            // 
            // CheckinDate
            // 
            this.CheckinDate.DataPropertyName = "CheckinTimestampString";
            this.CheckinDate.HeaderText = "CheckInDate";
            this.CheckinDate.Name = "CheckinDate";
            this.CheckinDate.ReadOnly = true;
            // 
            // FileDate
            // 
            this.FileDate.DataPropertyName = "LastUpdateTimestampString";
            this.FileDate.HeaderText = "FileDate";
            this.FileDate.Name = "FileDate";
            this.FileDate.ReadOnly = true;
            // 
            // cbDocSubTypeList
            // 
            this.cbDocSubTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDocSubTypeList.Location = new System.Drawing.Point(523, 94);
            this.cbDocSubTypeList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbDocSubTypeList.Name = "cbDocSubTypeList";
            this.cbDocSubTypeList.Size = new System.Drawing.Size(323, 25);
            this.cbDocSubTypeList.TabIndex = 24;
            this.cbDocSubTypeList.Visible = false;
            this.cbDocSubTypeList.SelectedIndexChanged += new System.EventHandler(this.cbDocSubTypeList_SelectedIndexChanged);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(15, 196);
            this.lblVersion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblVersion.Size = new System.Drawing.Size(129, 17);
            this.lblVersion.TabIndex = 10;
            this.lblVersion.Text = "Select a revision";
            this.lblVersion.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(603, 245);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 34);
            this.label2.TabIndex = 23;
            this.label2.Text = "Document\r\nSubtype";
            this.label2.Visible = false;
            // 
            // lblSubtype
            // 
            this.lblSubtype.AutoSize = true;
            this.lblSubtype.Location = new System.Drawing.Point(427, 87);
            this.lblSubtype.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSubtype.Name = "lblSubtype";
            this.lblSubtype.Size = new System.Drawing.Size(80, 34);
            this.lblSubtype.TabIndex = 23;
            this.lblSubtype.Text = "Document\r\nSubtype";
            this.lblSubtype.Visible = false;
            // 
            // cbDocTypeList
            // 
            this.cbDocTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDocTypeList.Location = new System.Drawing.Point(107, 91);
            this.cbDocTypeList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbDocTypeList.Name = "cbDocTypeList";
            this.cbDocTypeList.Size = new System.Drawing.Size(309, 25);
            this.cbDocTypeList.TabIndex = 21;
            this.cbDocTypeList.SelectedIndexChanged += new System.EventHandler(this.cbDocTypeList_SelectedIndexChanged);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(13, 87);
            this.lblType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(80, 34);
            this.lblType.TabIndex = 22;
            this.lblType.Text = "Document\r\nType";
            // 
            // OpenFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(895, 460);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "OpenFile";
            this.Text = "Open File From MilaNix Server";
            this.Load += new System.EventHandler(this.OpenFile_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRevisionList)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbFileList;
        public System.Windows.Forms.Button btnOpen;
        public System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cbMatterList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.ComboBox cbDocTypeList;
        public System.Windows.Forms.Label lblType;
        public System.Windows.Forms.Label lblSubtype;
        private System.Windows.Forms.ComboBox cbDocSubTypeList;
        private System.Windows.Forms.DataGridView gridRevisionList;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Filename;
        private System.Windows.Forms.DataGridViewTextBoxColumn Memo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Bates;
        private System.Windows.Forms.DataGridViewTextBoxColumn Owner;
        private System.Windows.Forms.DataGridViewTextBoxColumn CheckinDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileDate;
        private System.Windows.Forms.Button btnMatterInfo;
    }
}
