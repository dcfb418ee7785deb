/*
 * Lets the user pick a matter, optionally narrow its attachments by document type and subtype,
 * then pick a file whose name contains ".xl" or ".csv" and, when that file has revisions, one
 * revision from a grid. Matter labels and GUIDs are copied from ThisAddIn.MatterList into
 * _matterList and the matter combo. Focusing the file combo sends a query through HdxDataBus2, and
 * the callback processFileList fills that combo. Choosing a file sends a second query, and
 * processGetRevisionFilesResp fills _selectedVersionList and binds it to the grid. The type,
 * subtype and matter fields are read only when a query is built, so each change to them clears the
 * file list to force a fresh query. Open leaves the chosen file in SelectedFile, Cancel leaves
 * null there, and both close and dispose the form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AldaVio
{
    public partial class OpenFile : System.Windows.Forms.Form
    {
        /// <summary>
        /// GUID of the chosen matter. It is set by the combo selection or by an exact match on
        /// Return/Tab, then used in the file query, stamped on every HdxFile built here and passed
        /// to MatterDetail.
        /// </summary>
        private String _selectedMatterGuid;
        private String _selectedMatterLabel;
        private String _inputText;
        private HdxFile _selectedFile;
        /// <summary>
        /// File picked in cmbFileList. On Open it is replaced by the grid row when the revision
        /// grid is showing.
        /// </summary>
        private HdxFile _selectedMatterFile;
        /// <summary>
        /// Maps each matter label shown in cbMatterList to its GUID string. It is rebuilt on every
        /// PopulateMatterList call.
        /// </summary>
        private System.Collections.Hashtable _matterList = new System.Collections.Hashtable();
        /// <summary>
        /// Backing list of the revision grid. Open uses the selected grid row's Index to pick from
        /// it, so rows and list entries must stay in the same order.
        /// </summary>
        private System.Collections.ArrayList _selectedVersionList;
        /// <summary>
        /// An empty string means no type filter. The same holds for the subtype below.
        /// </summary>
        private String _selectedDocType = "";
        private String _selectedDocSubType = "";

        /// <summary>
        /// Read by the caller after the dialog closes. It is null after Cancel, or when Open is
        /// pressed with nothing chosen.
        /// </summary>
        public HdxFile SelectedFile
        {
            get { return _selectedFile; }
            set { _selectedFile = value; }
        }

        public OpenFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps only letters, digits and the characters - _ { and }. Everything else is dropped,
        /// so "{A1}' or 1=1" becomes "{A1}or11". Null comes back as null and an empty string as
        /// empty.
        /// </summary>
        private static String SafeQueryValue(String value)
        {
            if (value == null)
                return value;
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                if (Char.IsLetterOrDigit(ch) || ch == '-' || ch == '_' || ch == '{' || ch == '}')
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        private void OpenFile_Load(object sender, EventArgs e)
        {
            // Without this, the grid would add a column for every HdxFile property. With it, only
            // the designer columns show, each bound through its DataPropertyName.
            this.gridRevisionList.AutoGenerateColumns = false;
            // PopulateMatterList enumerates ThisAddIn.MatterList.Keys, so the shared list is
            // fetched first when it is missing or empty.
            if ((ThisAddIn.MatterList == null) || (ThisAddIn.MatterList.Count == 0))
            {
                Utils.GetMatterList(null);
            }

            // PopulateMatterList then switches to ListItems with SuggestAppend, and those settings
            // are the ones in effect after load.
            this.cbMatterList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbMatterList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;

            PopulateMatterList();

            // With no document types configured, all type and subtype controls stay hidden and the
            // type filter is never set.
            if (HdxAddInConfig.DocumentTypeList == null || HdxAddInConfig.DocumentTypeList.Count == 0)
            {
                lblType.Visible = false;
                lblSubtype.Visible = false;
                cbDocTypeList.Visible = false;
                cbDocSubTypeList.Visible = false;                
            }
            else
            {
                lblType.Visible = true;
                lblSubtype.Visible = false;
                cbDocTypeList.Visible = true;
                cbDocSubTypeList.Visible = false;
                PopulateDocumentTypeList();
            }
        }

        /// <summary>
        /// Fills the type combo with a placeholder at index 0 followed by the configured names.
        /// Setting SelectedIndex to 0 raises cbDocTypeList_SelectedIndexChanged. Unless a type
        /// carries the placeholder's exact name, that handler finds no match and leaves the type
        /// filter empty.
        /// </summary>
        private void PopulateDocumentTypeList()
        {
            this.cbDocTypeList.Items.Clear();
            if (HdxAddInConfig.DocumentTypeList != null)
            {
                this.cbDocTypeList.Items.Add("--- select type ---");                
                // Names are listed from DocumentTypeNameList. The handler maps a chosen name back
                // to its GUID by a case-insensitive search of the DocumentTypeList values.
                foreach (String name in HdxAddInConfig.DocumentTypeNameList)
                {
                    this.cbDocTypeList.Items.Add(name);
                }
            }
            this.cbDocTypeList.SelectedIndex = 0;
        }

        /// <summary>
        /// Called only after the subtype list has been loaded for the chosen type. It shows the
        /// subtype controls and puts a placeholder at index 0.
        /// </summary>
        private void PopulateDocumentSubTypeList()
        {
            this.lblSubtype.Visible = true;
            this.cbDocSubTypeList.Visible = true;
            this.cbDocSubTypeList.Items.Clear();            
            this.cbDocSubTypeList.Items.Add("--- select subtype ---");
            
            foreach (String name in HdxAddInConfig.DocumentSubTypeNameList)
            {
                this.cbDocSubTypeList.Items.Add(name);
            }            
            // This raises cbDocSubTypeList_SelectedIndexChanged, which resets the subtype filter
            // to empty because the placeholder matches no subtype name.
            this.cbDocSubTypeList.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds both the label-to-GUID map and the combo items from the shared
        /// ThisAddIn.MatterList, so the results of a fresh search replace the old entries.
        /// </summary>
        private void PopulateMatterList()
        {
            this._matterList.Clear();
            this.cbMatterList.Items.Clear();
            foreach (String key in ThisAddIn.MatterList.Keys)
            {
                this._matterList.Add(key, ThisAddIn.MatterList[key]);
                this.cbMatterList.Items.Add(key);
            }
            // Opens the list right away, so the user sees the matters returned by a search without
            // clicking.
            this.cbMatterList.DroppedDown = true;
            this.cbMatterList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbMatterList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        }

        /// <summary>
        /// When the revision grid shows, exactly one full row must be selected. Its index picks the
        /// HdxFile from _selectedVersionList. Otherwise the file from the file combo is returned as
        /// it is.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (gridRevisionList.Visible == true && gridRevisionList.SelectedRows.Count != 1)
            {
                System.Windows.Forms.MessageBox.Show("Please select a file revision by selecting the entire row",
                    "Select a file revision", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            if (gridRevisionList.Visible == true && gridRevisionList.SelectedRows.Count == 1)
            {
                _selectedMatterFile = (HdxFile)_selectedVersionList[gridRevisionList.SelectedRows[0].Index];                
            }
            // With the grid hidden, because the file has no revisions or none was loaded, this is
            // the combo pick and may be null.
            this.SelectedFile = _selectedMatterFile;

            // The caller still reads SelectedFile afterwards, since the field stays readable on
            // the disposed form.
            this.Close();
            this.Dispose();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Null tells the caller that nothing was chosen.
            this.SelectedFile = null;
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Builds the attachment query for the chosen matter. It asks for attachments linked to the
        /// 'mat' table that are not themselves revisions (revision GUID null or 0), have no draft
        /// copy, and have ".xl" or ".csv" in their name. The type and subtype clauses are appended
        /// only when set. For example, type "{T1}" with no subtype adds " and
        /// esq.attachment.record_type_guid={T1}" before the order-by.
        /// </summary>
        private void GetFilesByMatterGUID()
        {
            HdxDataBus2 DBus = new HdxDataBus2();
            DBus.ServiceName = "esq.AttachmentTable";
            String docTypeQuery = "";
            if (_selectedDocType != null && _selectedDocType.Length > 0)
                docTypeQuery = " and esq.attachment.record_type_guid=" + SafeQueryValue(_selectedDocType);
            if (_selectedDocSubType != null && _selectedDocSubType.Length > 0)
                docTypeQuery = docTypeQuery + " and esq.attachment.record_subtype_guid=" + SafeQueryValue(_selectedDocSubType);
            String strQuery = "where=esq.attachment.link_guid=" + SafeQueryValue(_selectedMatterGuid) +
                " and esq.attachment.link_table='mat'" +
                " and (esq.attachment.revision_attachment_guid is null or esq.attachment.revision_attachment_guid=0)" +
                " and esq.attachment.draft_copy is null" +
                " and (esq.attachment.file_index_name like '%.xl%' or esq.attachment.file_index_name like '%.csv%') " + docTypeQuery +
                " order by esq.attachment.file_index_name";
            // Clears the old files and hides the revision UI before sending, so entries from an
            // earlier matter or filter don't linger if the reply fails.
            this.cmbFileList.Items.Clear();
            this.lblVersion.Visible = false;
            this.gridRevisionList.Visible = false;
            this.cmbFileList.SelectedText = "";
            DBus.CallbackMethod = new HdxDataBus2.ResponseHandler(processFileList);
            // The reply is handled by processFileList.
            DBus.SendQuery(DBus.ServiceName, "R", strQuery, "", DBus.CallbackMethod, false, 5000);
        }

        /// <summary>
        /// On an error it shows the message and leaves the combo as GetFilesByMatterGUID cleared
        /// it. Otherwise it adds one HdxFile per row that has a file_index_name and whose stored
        /// file name is not an email attachment.
        /// </summary>
        private void processFileList(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                System.Windows.Forms.MessageBox.Show(databus.ErrorMsg);
                return;
            }

            this.cmbFileList.Items.Clear();
            System.Collections.Hashtable[] rows = databus.HdxRecordSet;
            for (int i = 0; i < rows.Length; i++)
            {
                if ((String)rows[i]["esq.attachment.file_index_name"] != null &&
                    ((String)rows[i]["esq.attachment.file_index_name"]).Length > 0)
                {
                    HdxFile file = new HdxFile();
                    file.IsTemplate = false;
                    file.Filename = (String)rows[i]["esq.attachment.file_index_name"];
                    file.HdxFilename = (String)rows[i]["esq.attachment.file_name"];
                    if (!Utils.IsEmailAttachment(file.HdxFilename))
                    {
                        file.StaffGuid = (String)rows[i]["esq.attachment.staff_guid"];
                        file.IsPrivate = (String)rows[i]["esq.attachment.private"];
                        file.AttachmentGUID = (String)rows[i]["esq.attachment.guid"];
                        // Unlike checkin_dtg below, dtg is parsed without a check, so every listed
                        // row needs a numeric value here.
                        file.LastUpdateTimestamp = Int64.Parse((String)rows[i]["esq.attachment.dtg"]);
                        file.FileDescription = (String)rows[i]["esq.attachment.description"];
                        file.DocTypeGUID = (String)rows[i]["esq.attachment.record_type_guid"];
                        file.DocSubtypeGUID = (String)rows[i]["esq.attachment.record_subtype_guid"];
                        file.BatesStamp = (String)rows[i]["esq.attachment.bates_stamp"];
                        // The check-in time is copied only when present. Otherwise it keeps the
                        // HdxFile default.
                        if (((String)rows[i]["esq.attachment.checkin_dtg"]) != null &&
                            ((String)rows[i]["esq.attachment.checkin_dtg"]).Length > 0)
                        {
                            file.CheckinTimestamp = Int64.Parse((String)rows[i]["esq.attachment.checkin_dtg"]);
                        }
                        file.RevisionAttachemntName = (String)rows[i]["esq.attachment.revision_attachment_name"];
                        file.RevisionAttachmentGuid = (String)rows[i]["esq.attachment.revision_attachment_guid"];
                        // The matter is stamped from the current selection when the reply is
                        // handled, not when the query was sent.
                        file.AssociatedMatterGuid = _selectedMatterGuid;
                        file.AssociatedMatterName = _selectedMatterLabel;
                        this.cmbFileList.Items.Add(file);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for the original attachment (guid match) together with every attachment whose
        /// revision_attachment_guid points to it, newest first by dtg. The grid stays hidden until
        /// the reply arrives.
        /// </summary>
        private void GetRevisionFiles(String revisionGuid)
        {
            HdxDataBus2 DBus = new HdxDataBus2();
            DBus.ServiceName = "esq.AttachmentTable";            
            this.gridRevisionList.Visible = false;
            this.lblVersion.Visible = false;
            DBus.CallbackMethod = new HdxDataBus2.ResponseHandler(processGetRevisionFilesResp);
            DBus.SendQuery(DBus.ServiceName, "R", "where=esq.attachment.revision_attachment_guid=" + SafeQueryValue(revisionGuid) + 
                " or esq.attachment.guid=" + SafeQueryValue(revisionGuid) + " order by esq.attachment.dtg desc", "", DBus.CallbackMethod, false, 200);
        }

        /// <summary>
        /// The grid is shown only when at least two rows come back, meaning the original plus one
        /// or more revisions. With a single row the grid stays hidden, and Open returns the combo
        /// file.
        /// </summary>
        private void processGetRevisionFilesResp(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                System.Windows.Forms.MessageBox.Show(databus.ErrorMsg);
                return;
            }

            this.cbDocSubTypeList.DataSource = null;
            System.Collections.Hashtable[] rows = databus.HdxRecordSet;
            if (rows.Length >= 2)
            {
                this.lblVersion.Visible = true;
                this.gridRevisionList.Visible = true;
                this.gridRevisionList.Enabled = true;
                _selectedVersionList = new System.Collections.ArrayList();
                // Rows are filtered by the same rules as the file list, so the grid can hold fewer
                // entries than rows returned.
                for (int i = 0; i < rows.Length; i++)
                {
                    if ((String)rows[i]["esq.attachment.file_index_name"] != null && 
                        ((String)rows[i]["esq.attachment.file_index_name"]).Length > 0)
                    {
                        HdxFile file = new HdxFile();
                        file.IsTemplate = false;
                        file.Filename = (String)rows[i]["esq.attachment.file_index_name"];
                        file.HdxFilename = (String)rows[i]["esq.attachment.file_name"];
                        if (!Utils.IsEmailAttachment(file.HdxFilename))
                        {
                            file.StaffGuid = (String)rows[i]["esq.attachment.staff_guid"];
                            file.IsPrivate = (String)rows[i]["esq.attachment.private"];
                            file.AttachmentGUID = (String)rows[i]["esq.attachment.guid"];
                            file.LastUpdateTimestamp = Int64.Parse((String)rows[i]["esq.attachment.dtg"]);
                            file.FileDescription = (String)rows[i]["esq.attachment.description"];
                            file.DocTypeGUID = (String)rows[i]["esq.attachment.record_type_guid"];
                            file.DocSubtypeGUID = (String)rows[i]["esq.attachment.record_subtype_guid"];
                            file.BatesStamp = (String)rows[i]["esq.attachment.bates_stamp"];
                            if (((String)rows[i]["esq.attachment.checkin_dtg"]) != null && 
                                ((String)rows[i]["esq.attachment.checkin_dtg"]).Length > 0)
                            {
                                file.CheckinTimestamp = Int64.Parse((String)rows[i]["esq.attachment.checkin_dtg"]);
                            }
                            file.RevisionAttachemntName = (String)rows[i]["esq.attachment.revision_attachment_name"];
                            file.RevisionAttachmentGuid = (String)rows[i]["esq.attachment.revision_attachment_guid"];
                            file.AssociatedMatterGuid = _selectedMatterGuid;
                            file.AssociatedMatterName = _selectedMatterLabel;
                            _selectedVersionList.Add(file);                            
                        }
                    }
                }
                this.gridRevisionList.Visible = true;
                this.gridRevisionList.Enabled = true;
                // A new list is bound on each reply. This replaces any rows from a file chosen
                // earlier.
                this.gridRevisionList.DataSource = _selectedVersionList;                
            }
        }

        /// <summary>
        /// Each file choice hides the revision UI and queries revisions by the file's
        /// AttachmentGUID. A null selection, as after Items.Clear, sends no query.
        /// </summary>
        private void cmbFileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedMatterFile = (HdxFile)cmbFileList.SelectedItem;
            this.lblVersion.Visible = false;
            this.gridRevisionList.Visible = false;
            this.gridRevisionList.Enabled = false;
            if (_selectedMatterFile != null)
            {
                GetRevisionFiles(_selectedMatterFile.AttachmentGUID);
            }
        }

        /// <summary>
        /// Accepts a selection only when its label is in _matterList. It enables the file combo and
        /// clears it, so the files are queried the next time that combo gains focus.
        /// </summary>
        private void cbMatterList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_matterList.Count > 0)
            {
                if (cbMatterList.SelectedItem != null &&
                    _matterList.ContainsKey(cbMatterList.SelectedItem))
                {
                    _selectedMatterGuid = (String)_matterList[cbMatterList.SelectedItem];
                    _selectedMatterLabel = (String)cbMatterList.SelectedItem;
                    this.btnMatterInfo.Enabled = true;
                    this.cmbFileList.Enabled = true;
                    this.cmbFileList.Items.Clear();
                    this.lblVersion.Visible = false;
                    this.gridRevisionList.Visible = false;                    
                }
                else
                {
                    this.cmbFileList.Enabled = false;
                    this.btnMatterInfo.Enabled = false;
                }
            }
        }

        /// <summary>
        /// On Return or Tab, a trimmed exact label match selects that matter. Any other text is
        /// sent to Utils.GetMatterList as a search term, and the combo is rebuilt from the result
        /// with its list dropped open.
        /// </summary>
        private void cbMatterList_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                _inputText = this.cbMatterList.Text.Trim();
                if (_matterList.Count > 0)
                {
                    if (_matterList.ContainsKey(_inputText))
                    {
                        _selectedMatterLabel = _inputText;
                        _selectedMatterGuid = (String)_matterList[_inputText];
                        this.btnMatterInfo.Enabled = true;
                        this.cmbFileList.Enabled = true;                        
                        this.cmbFileList.Items.Clear();
                        this.lblVersion.Visible = false;
                        this.gridRevisionList.Visible = false;                        
                    }
                    else
                    {
                        Utils.GetMatterList(_inputText);
                        PopulateMatterList();
                        this.btnMatterInfo.Enabled = false;
                    }
                }
                else
                {
                    Utils.GetMatterList(_inputText);
                    PopulateMatterList();
                    this.btnMatterInfo.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Widens the drop-down to fit the widest VersionDetail plus a scroll bar (only when items
        /// exceed MaxDropDownItems) plus 100 pixels, and never narrows it. For example, a widest
        /// text of 250, 12 items with a maximum of 8 and a scroll bar of 17 give 367. Every item
        /// must be an HdxFile, or the loop cast throws.
        /// </summary>
        private void cbVersionList_AdjustWidthComboBox(object sender, EventArgs e)
        {
            var senderComboBox = (System.Windows.Forms.ComboBox)sender;
            int width = senderComboBox.DropDownWidth;
            Graphics g = senderComboBox.CreateGraphics();
            Font font = senderComboBox.Font;
            int vertScrollBarWidth =
                (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
                ? System.Windows.Forms.SystemInformation.VerticalScrollBarWidth : 0;

            int newWidth;
            foreach (HdxFile s in senderComboBox.Items)
            {
                newWidth = (int)g.MeasureString(s.VersionDetail, font).Width + vertScrollBarWidth + 100;
                if (width < newWidth)
                {
                    width = newWidth;
                }
            }
            g.Dispose();
            senderComboBox.DropDownWidth = width;
        }

        /// <summary>
        /// Resets both filters and hides the subtype controls, then looks for a type GUID whose
        /// name matches the selection case-insensitively. The placeholder normally matches nothing,
        /// which removes the type filter.
        /// </summary>
        private void cbDocTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            String docTypeName = (String)this.cbDocTypeList.SelectedItem;
            _selectedDocType = "";
            // A subtype belongs to the type chosen before; a type with subtypes shows its own.
            _selectedDocSubType = "";
            this.lblSubtype.Visible = false;
            this.cbDocSubTypeList.Visible = false;
            foreach (String docTypeguid in HdxAddInConfig.DocumentTypeList.Keys)
            {
                if (String.Compare((String)HdxAddInConfig.DocumentTypeList[docTypeguid], docTypeName, true) == 0)
                {
                    _selectedDocType = docTypeguid;
                    // Cleared before the fetch, so a list left from the previous type cannot pass
                    // the check below if nothing is loaded for this one.
                    HdxAddInConfig.DocumentSubTypeList = null;
                    // Clearing the files forces the next focus on the file combo to query again
                    // with the new filter.
                    this.cmbFileList.Items.Clear();
                    this.lblVersion.Visible = false;
                    this.gridRevisionList.Visible = false;
                    HdxAddInConfig.GetSystemDocumentSubType(docTypeguid);
                    if (HdxAddInConfig.DocumentSubTypeList != null && HdxAddInConfig.DocumentSubTypeList.Count > 0)
                    {
                        PopulateDocumentSubTypeList();
                    }                    
                    else
                    {
                        _selectedDocSubType = "";
                        this.lblSubtype.Visible = false;
                        this.cbDocSubTypeList.Visible = false;            
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Maps the chosen subtype name back to its GUID in the same way. The placeholder leaves
        /// the filter empty.
        /// </summary>
        private void cbDocSubTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            String docSubTypeName = (String)this.cbDocSubTypeList.SelectedItem;
            _selectedDocSubType = "";
            foreach (String docSubTypeGuid in HdxAddInConfig.DocumentSubTypeList.Keys)
            {
                if (String.Compare((String)HdxAddInConfig.DocumentSubTypeList[docSubTypeGuid], docSubTypeName, true) == 0)
                {
                    _selectedDocSubType = docSubTypeGuid;
                    this.cmbFileList.Items.Clear();
                    this.lblVersion.Visible = false;
                    this.gridRevisionList.Visible = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Every entry into the file combo sends the file query again with the current matter and
        /// filters.
        /// </summary>
        private void cmbFileList_Enter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            GetFilesByMatterGUID();
            cmbFileList.Focus();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Marking Tab as an input key keeps it from moving focus, so cbMatterList_KeyUp receives
        /// it and runs the matter lookup.
        /// </summary>
        private void cbMatterList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Needs a chosen matter GUID. It then shows the matter details in a modal dialog owned by
        /// this form.
        /// </summary>
        private void btnMatterInfo_Click(object sender, EventArgs e)
        {
            if (this._selectedMatterGuid != null && this._selectedMatterGuid.Length > 0)
            {
                MatterDetail matterDetail = new MatterDetail(this._selectedMatterGuid, this._selectedMatterLabel);
                matterDetail.ShowDialog(this);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please search and select a matter first.");
            }
        }
    }
}
