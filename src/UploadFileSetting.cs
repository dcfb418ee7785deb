using System;
using System.Windows.Forms;

namespace AldaVio
{
    /// <summary>
    /// Gathers what FileUpload sends for the active workbook: the matter of a new file, its
    /// description and privacy, and whether it is a template, an overwrite or a new revision.
    /// </summary>
    public partial class UploadFileSetting : System.Windows.Forms.Form
    {
        private bool _isNewFile = true;
        private HdxFile _hdxFile;
        private String _selectedMatterGuid;
        private String _selectedMatterLabel;

        public bool IsNewFile
        {
            get { return _isNewFile; }
            set { _isNewFile = value; }
        }

        public HdxFile HDXFile
        {
            get { return _hdxFile; }
            set { _hdxFile = value; }
        }

        public UploadFileSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new file is filed under a matter chosen here and may be a template; an existing file
        /// keeps its matter and may overwrite the record on the server.
        /// </summary>
        private void UploadFileSetting_Load(object sender, EventArgs e)
        {
            this.cbMatterList.Visible = _isNewFile;
            this.lblMatter.Visible = !_isNewFile;
            this.lblMatter.Text = _hdxFile.AssociatedMatterName;
            this.lblTitle.Text = _isNewFile ? "Type keyword and hit \"Enter\" key to search" : "Matter";
            this.chkTemplate.Visible = _isNewFile;
            this.chkOverwrite.Visible = !_isNewFile;
            this.txtDescription.Text = _hdxFile.FileDescription;
            this.chkPrivate.Checked = _hdxFile.IsPrivate == "Y";
        }

        /// <summary>
        /// Enter or Tab sends the typed text to the server as a search keyword and lists the
        /// matters found.
        /// </summary>
        private void cbMatterList_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                _selectedMatterGuid = null;
                _selectedMatterLabel = null;
                Utils.GetMatterList(this.cbMatterList.Text.Trim());
                this.cbMatterList.Items.Clear();
                foreach (String key in ThisAddIn.MatterList.Keys)
                {
                    this.cbMatterList.Items.Add(key);
                }
                this.cbMatterList.DroppedDown = true;
            }
        }

        private void cbMatterList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbMatterList.SelectedItem != null && ThisAddIn.MatterList.ContainsKey(cbMatterList.SelectedItem))
            {
                _selectedMatterLabel = (String)cbMatterList.SelectedItem;
                _selectedMatterGuid = (String)ThisAddIn.MatterList[cbMatterList.SelectedItem];
            }
        }

        // Tab stays in the matter box, so KeyUp receives it and can run the search.
        private void cbMatterList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                e.IsInputKey = true;
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            bool isTemplate = _isNewFile && this.chkTemplate.Checked;
            bool overWrite = !_isNewFile && this.chkOverwrite.Checked;
            // A template hangs off the staff record, so only other new files need a matter.
            if (_isNewFile && !isTemplate && String.IsNullOrEmpty(_selectedMatterGuid))
            {
                MessageBox.Show("Please search and select a matter first.");
                return;
            }

            _hdxFile.FileDescription = this.txtDescription.Text;
            _hdxFile.IsPrivate = this.chkPrivate.Checked ? "Y" : "N";
            _hdxFile.IsTemplate = isTemplate;
            if (_isNewFile)
            {
                _hdxFile.AssociatedMatterGuid = _selectedMatterGuid;
                _hdxFile.AssociatedMatterName = _selectedMatterLabel;
            }
            else if (!overWrite &&
                (String.IsNullOrEmpty(_hdxFile.RevisionAttachmentGuid) || _hdxFile.RevisionAttachmentGuid == "0"))
            {
                // A new revision names the top-level file, which is how OpenFile finds revisions;
                // an opened file without one is itself the top-level file.
                _hdxFile.RevisionAttachmentGuid = _hdxFile.AttachmentGUID;
                _hdxFile.RevisionAttachemntName = _hdxFile.Filename;
            }

            FileUpload fileUpload = new FileUpload();
            fileUpload.SelectedFile = _hdxFile;
            fileUpload.IsNewFile = _isNewFile;
            fileUpload.LinkGuid = _hdxFile.AssociatedMatterGuid;
            fileUpload.OverWrite = overWrite;
            fileUpload.IsTemplateFile = isTemplate;
            try
            {
                fileUpload.Upload();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error uploading file:" + ex.Message);
                return;
            }

            // The next Save of this workbook finds it by its full path.
            if (_isNewFile)
            {
                ThisAddIn.AddActiveHdxFile(_hdxFile);
            }
            this.Close();
            this.Dispose();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }
    }
}
