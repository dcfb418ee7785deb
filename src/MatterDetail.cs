/*
 * Fixed-size dialog that shows one matter's description and its client's name and contact details.
 * The constructor runs two chained lookups through HdxDataBus2 before it sets any control text:
 * the matter query's callback reads the client contact guid and starts the contact query, whose
 * callback builds the name and a multi-line detail string. Because SendQuery blocks and runs its
 * callback before returning, both lookups have finished when the constructor copies the fields
 * into the labels and text boxes. Exceptions from either lookup are caught and ignored, so the
 * dialog still opens with whatever fields were filled.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace AldaVio
{
    public class MatterDetail : System.Windows.Forms.Form
    {

        private string _selectedMatterGuid;
        private string _selectedMatterLabel;
        /// <summary>
        /// Set to "" before the lookup starts, so the constructor's Replace call gets a string even
        /// when the query fails.
        /// </summary>
        private string _selectedMatterDetail;
        private string _selectedContactGuid;
        private string _selectedContactName;
        private string _selectedContactDetail;

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox gbClient;
        private System.Windows.Forms.GroupBox gbTitle;
        private System.Windows.Forms.TextBox txtMatterDetails;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtClientDetail;
        private System.Windows.Forms.Label lblName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The lookups run synchronously on the constructing thread, so the dialog is ready only
        /// after both server round trips have finished.
        /// </summary>
        public MatterDetail(string matterGuid, string matterLabel)
        {
            InitializeComponent();

            this._selectedMatterGuid = matterGuid;
            this._selectedMatterLabel = matterLabel;

            this.getMatterDetail(matterGuid);
            lblTitle.Text = matterLabel;
            lblName.Text = _selectedContactName;
            // Server text uses bare \n line breaks, while a multiline TextBox breaks lines only on
            // \r\n.
            txtMatterDetails.Text = _selectedMatterDetail.Replace("\n","\r\n");
            txtClientDetail.Text = _selectedContactDetail;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void getMatterDetail(string matterGuid)
        {
            _selectedMatterDetail = "";
            // A null or empty guid skips the request, which leaves an empty description and no
            // client information.
            if (matterGuid == null || matterGuid.Length == 0)
            {
                return;
            }

			try 
			{
                HdxDataBus2 databus = new HdxDataBus2();
				databus.ServiceName = "esq.MatterForm";
				databus.CallbackMethod = new HdxDataBus2.ResponseHandler (this.getMatterDetailResp);
				// A limit of 1 means only one matching matter is requested.
				databus.SendQuery(databus.ServiceName, "R", "WHERE=esq.matter.guid="+matterGuid, "", databus.CallbackMethod, false, 1);
			}
			catch(Exception) 
			{
			}
        }
        private void getMatterDetailResp(HdxDataBus2 databus)
		{
			// An error in the reply leaves the description at "" and skips the contact lookup.
			if(databus.ErrorMsg != null)
			{
				return;
			}

			Hashtable[] recordset = databus.HdxRecordSet;
			if (recordset.Length >= 1 )
			{
                // Values are strings keyed by metadata alias; a Hashtable gives null for a missing
                // alias, and the cast passes that null through.
                this._selectedMatterDetail= ((string)recordset[0]["esq.matter.description"]);
                this._selectedContactGuid = ((string)recordset[0]["esq.matter.client_contact_guid"]);

                // Nested call: the contact query and its callback finish before this method
                // returns.
                this.getContactDetail(this._selectedContactGuid);               
			}
            else
            {
                this._selectedMatterDetail = "";
            }

		}

        private void getContactDetail(string contactGuid)
        {
            _selectedContactDetail = "";
            if (contactGuid == null || contactGuid.Length == 0)
            {
                return;
            }

			try 
			{
                HdxDataBus2 databus = new HdxDataBus2();
				databus.ServiceName = "esq.TouchContacts";
				databus.CallbackMethod = new HdxDataBus2.ResponseHandler (this.getContactDetailResp);
				// The contact service is filtered with a plain contact_guid=value pair rather than
				// a WHERE clause.
				databus.SendQuery(databus.ServiceName, "R", "contact_guid="+contactGuid, "", databus.CallbackMethod, false, 1);
			}
			catch(Exception) 
			{
			}           
        }

        private void getContactDetailResp(HdxDataBus2 databus)
		{
			if(databus.ErrorMsg != null)
			{
				return;
			}

			Hashtable[] recordset = databus.HdxRecordSet;
            // Reset so the detail string is rebuilt from scratch for each reply.
            this._selectedContactDetail = "";
            if (recordset.Length >= 1)
			{
                this._selectedContactName = ((string)recordset[0]["esq.contact.first_name"]);
                // Null and "" differ here, and only an empty middle name takes the else branch.
                if (((string)recordset[0]["esq.contact.middle_name"]) != "")
                {
                    this._selectedContactName += " " + ((string)recordset[0]["esq.contact.middle_name"]) + " " + ((string)recordset[0]["esq.contact.last_name"]);
                }
                else
                {
                    this._selectedContactName += " " + ((string)recordset[0]["esq.contact.last_name"]);
                }
                    

                 if (((string)recordset[0]["esq.contact.phone1_number"]) != "")
                { 
                    // Ten digits in a row become 3-3-4 groups, so "5551234567" becomes
                    // "555-123-4567"; only the first ten digits of a longer run are grouped, and
                    // text without such a run is left as it is.
                    this._selectedContactDetail += Regex.Replace(((string)recordset[0]["esq.contact.phone1_number"]), @"(\d{3})(\d{3})(\d{4})", "$1-$2-$3"); 
                    if (((string)recordset[0]["esq.contact.phone1_contact_type"]) != "")
                        this._selectedContactDetail += " " + ((string)recordset[0]["esq.contact.phone1_contact_type"]);
                    this._selectedContactDetail += System.Environment.NewLine; 
                }
                if (((string)recordset[0]["esq.contact.phone2_number"]) != "")
                {
                    this._selectedContactDetail += Regex.Replace(((string)recordset[0]["esq.contact.phone2_number"]), @"(\d{3})(\d{3})(\d{4})", "$1-$2-$3"); 
                   if (((string)recordset[0]["esq.contact.phone2_contact_type"]) != "")
                        this._selectedContactDetail += " " + ((string)recordset[0]["esq.contact.phone2_contact_type"]);
                    this._selectedContactDetail +=System.Environment.NewLine;
                }
                if (((string)recordset[0]["esq.contact.phone3_number"]) != "")
                {
                    this._selectedContactDetail += Regex.Replace(((string)recordset[0]["esq.contact.phone3_number"]), @"(\d{3})(\d{3})(\d{4})", "$1-$2-$3");  
                    if (((string)recordset[0]["esq.contact.phone3_contact_type"]) != "")
                        this._selectedContactDetail += " " + ((string)recordset[0]["esq.contact.phone3_contact_type"]);
                    this._selectedContactDetail += System.Environment.NewLine; 
                }
                // Emails follow the same pattern as phones: the value, an optional type after a
                // space, then a line break.
                if (((string)recordset[0]["esq.contact.email1_address"]) != "")
                {
                    this._selectedContactDetail += ((string)recordset[0]["esq.contact.email1_address"]); 
                    if (((string)recordset[0]["esq.contact.email1_contact_type"]) != "")
                        this._selectedContactDetail += " " + ((string)recordset[0]["esq.contact.email1_contact_type"]);
                    this._selectedContactDetail += System.Environment.NewLine; 
                }
                if (((string)recordset[0]["esq.contact.email2_address"]) != "")
                {
                    this._selectedContactDetail += ((string)recordset[0]["esq.contact.email2_address"]); 
                    if (((string)recordset[0]["esq.contact.email2_contact_type"]) != "")
                        this._selectedContactDetail += " " + ((string)recordset[0]["esq.contact.email2_contact_type"]);
                    this._selectedContactDetail += System.Environment.NewLine; 
                }
                if (((string)recordset[0]["esq.contact.address1_address"]) != "")
                {
                    // The address block starts with a blank line and is added only when the first
                    // address line is set; city, state and zip follow even when empty, giving for
                    // example "Springfield, IL 62701" and two line breaks.
                    this._selectedContactDetail += System.Environment.NewLine + ((string)recordset[0]["esq.contact.address1_address"]) + System.Environment.NewLine; 
                    if (((string)recordset[0]["esq.contact.address1_address2"]) != "") 
                        this._selectedContactDetail += " " + ((string)recordset[0]["esq.contact.address1_address2"])+System.Environment.NewLine;                
                    this._selectedContactDetail += ((string)recordset[0]["esq.contact.address1_city"])+", ";                  
                    this._selectedContactDetail += ((string)recordset[0]["esq.contact.address1_state"])+" "; 
                    this._selectedContactDetail += ((string)recordset[0]["esq.contact.address1_zip"]) + System.Environment.NewLine + System.Environment.NewLine; 
                }
                // Appended whenever a record exists, as the last line after the phone, email and
                // address parts.
                this._selectedContactDetail += "total matter(s): " + ((string)recordset[0]["esq.contact.matter_count"]); 			
			}
            else
            {
                _selectedContactDetail = "";
            }
           

		}

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatterDetail));
            this.btnOk = new System.Windows.Forms.Button();
            this.gbClient = new System.Windows.Forms.GroupBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtClientDetail = new System.Windows.Forms.TextBox();
            this.gbTitle = new System.Windows.Forms.GroupBox();
            this.txtMatterDetails = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.gbClient.SuspendLayout();
            this.gbTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AutoSize = true;
            this.btnOk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Location = new System.Drawing.Point(301, 298);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(34, 24);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK ";
            this.btnOk.UseCompatibleTextRendering = true;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbClient
            // 
            this.gbClient.Controls.Add(this.lblName);
            this.gbClient.Controls.Add(this.txtClientDetail);
            this.gbClient.Location = new System.Drawing.Point(330, 37);
            this.gbClient.Name = "gbClient";
            this.gbClient.Size = new System.Drawing.Size(262, 244);
            this.gbClient.TabIndex = 8;
            this.gbClient.TabStop = false;
            this.gbClient.Text = "Client Info";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(73, 20);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(51, 16);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "label1";
            // 
            // txtClientDetail
            // 
            this.txtClientDetail.Location = new System.Drawing.Point(20, 48);
            this.txtClientDetail.Multiline = true;
            this.txtClientDetail.Name = "txtClientDetail";
            this.txtClientDetail.ReadOnly = true;
            this.txtClientDetail.Size = new System.Drawing.Size(222, 172);
            this.txtClientDetail.TabIndex = 1;
            // 
            // gbTitle
            // 
            this.gbTitle.Controls.Add(this.txtMatterDetails);
            this.gbTitle.Location = new System.Drawing.Point(30, 37);
            this.gbTitle.Name = "gbTitle";
            this.gbTitle.Size = new System.Drawing.Size(273, 244);
            this.gbTitle.TabIndex = 10;
            this.gbTitle.TabStop = false;
            this.gbTitle.Text = "Matter Details";
            // 
            // txtMatterDetails
            // 
            this.txtMatterDetails.Location = new System.Drawing.Point(6, 19);
            this.txtMatterDetails.Multiline = true;
            this.txtMatterDetails.Name = "txtMatterDetails";
            this.txtMatterDetails.ReadOnly = true;
            this.txtMatterDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMatterDetails.Size = new System.Drawing.Size(261, 219);
            this.txtMatterDetails.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(27, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(87, 16);
            this.lblTitle.TabIndex = 11;
            this.lblTitle.Text = "Description";
            // 
            // MatterDetail
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 334);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.gbTitle);
            this.Controls.Add(this.gbClient);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MatterDetail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Matter Details";
            this.gbClient.ResumeLayout(false);
            this.gbClient.PerformLayout();
            this.gbTitle.ResumeLayout(false);
            this.gbTitle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
