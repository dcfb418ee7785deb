/*
 * Adds an Excel ribbon that loads its XML layout from an embedded resource and handles the open,
 * save and setup buttons. Open and save first check that setup is done and a staff GUID is set; if
 * not, they show the setup dialog and stop. Open downloads the chosen file over HTTP, registers it
 * with ThisAddIn.AddActiveHdxFile and opens it as a workbook. Save looks for the active workbook
 * in that registered list to decide whether it is a new file, then hands it to the upload dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using System.Configuration;


namespace AldaVio
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class MilaNixRibbon : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Office passes this handle in Ribbon_Load; it is the object used to refresh ribbon
        /// controls later.
        /// </summary>
        private Office.IRibbonUI ribbon;

        public MilaNixRibbon()
        {
        }

        #region IRibbonExtensibility Members

        /// <summary>
        /// Every ribbonID gets the same XML, and the result is null if no embedded resource has
        /// this name, compared without regard to case.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            return GetResourceText("AldaVio.MilaNixRibbon.xml");
        }

        #endregion

        #region Ribbon Callbacks

        public void Ribbon_Load(Office.IRibbonUI ribbonUI)
        {
            this.ribbon = ribbonUI;
        }

        public void btnOpen_Click(Office.IRibbonControl control)
        {
            // Setup is required first; after the dialog closes, the user has to click again.
            if (!ThisAddIn.bSetup || HdxAddInConfig.StaffGUID == null)
            {
                HdxAddInConfig hdxSetup = new HdxAddInConfig();
                hdxSetup.ShowDialog();
                return;
            }

            OpenFile fileDlg = new OpenFile();
            fileDlg.ShowDialog();
            if (fileDlg.SelectedFile != null)
            {
                System.Net.WebClient webClient = new System.Net.WebClient();
                var password = Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]);
                webClient.Credentials = new System.Net.NetworkCredential("iris", password);
                // Replace changes every "/SRB" in HdxURL, so "x/SRB" becomes
                // "x/esb/ext/repository/files/", and the file name is appended to that.
                string downloadUrl = HdxConnectionParams.HdxURL.Replace("/SRB", "/esb/ext/repository/files/");

                // When the name has no "~.", the extension of the text after the first '~' is
                // appended after a new '~'. For example, "report~data.xlsx" splits into "report"
                // and "data.xlsx", so the name becomes "report~data.xlsx~.xlsx". A name without
                // '~' is left unchanged.
                if ((fileDlg.SelectedFile.HdxFilename.IndexOf("~.") < 0)) //Copy and save for the first time
                {
                    string[] split = fileDlg.SelectedFile.HdxFilename.Split(new Char[] { '~'});

                    if (split.Count() > 1)
                    {
                        string secondPart = split[1];
                        int dotIndex = secondPart.LastIndexOf(".");
                        // A name with no extension there is downloaded as it is.
                        if (dotIndex >= 0)
                        {
                            string extension = secondPart.Substring(dotIndex);

                            fileDlg.SelectedFile.HdxFilename += ("~" + extension);
                        }
                    }
                   
                }

                try
                {
                    // The local file has the same relative name, so it lands in the process's
                    // current directory, and Workbooks.Open receives that same name.
                    webClient.DownloadFile(downloadUrl + fileDlg.SelectedFile.HdxFilename, fileDlg.SelectedFile.HdxFilename);

                    fileDlg.SelectedFile.StartTime = DateTime.Now;
                    // Registration comes after a successful download but before Open, so a file
                    // that then fails to open stays in the active list.
                    ThisAddIn.AddActiveHdxFile(fileDlg.SelectedFile);

                    object missing = Type.Missing;
                    Globals.ThisAddIn.Application.Workbooks.Open(fileDlg.SelectedFile.HdxFilename, missing, missing,
                        missing, missing, missing,
                        missing, missing, missing, missing, missing,
                        missing, missing, missing, missing);

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error downloading or openning file:" + fileDlg.SelectedFile.Filename + "\n" + ex.Message +
                        "\n Make sure you don't have the file open already.");
                }
            }
        }

        public void btnSave_Click(Office.IRibbonControl control)
        {
            if (!ThisAddIn.bSetup || HdxAddInConfig.StaffGUID == null)
            {
                HdxAddInConfig hdxSetup = new HdxAddInConfig();
                hdxSetup.ShowDialog();
                return;
            }

            // With no workbook open, the click does nothing.
            if (Globals.ThisAddIn.Application.Workbooks.Count > 0)
            {
                try
                {
                    // The name is matched against registered files that have no FullPath yet, and
                    // the full path against files that already have one.
                    string filename = Globals.ThisAddIn.Application.ActiveWorkbook.Name;
                    string fullPath = Globals.ThisAddIn.Application.ActiveWorkbook.FullName;
                    UploadFile(filename, fullPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error saving or uploading file:" + ex.Message);
                }

            }
         }
 
        public void btnSetup_Click(Office.IRibbonControl control)
        {
            HdxAddInConfig hdxSetup = new HdxAddInConfig();
            hdxSetup.ShowDialog();
        }

        private void UploadFile(string filename, string fullPath)
        {
            HdxFile hdxFile = null;
            UploadFileSetting fileDlg = new UploadFileSetting();
            
            // The first entry that matches takes the workbook's full path. Later saves of the same
            // workbook then match by path, even if its name has changed since.
            foreach(HdxFile file in ThisAddIn.GetActiveHdxFileList)
            {
                if (file.FullPath == null)
                {
                    if (file.HdxFilename.Equals(filename))
                    {
                        hdxFile = file;
                        hdxFile.FullPath = fullPath;
                        hdxFile.StartTime = file.StartTime;
                        fileDlg.IsNewFile = false;
                        break;
                    }
                }
                else if (file.FullPath.Equals(fullPath))
                {
                    hdxFile = file;
                    hdxFile.FullPath = fullPath;
                    hdxFile.StartTime = file.StartTime;
                    fileDlg.IsNewFile = false;
                    break;
                }
            }
            // An unregistered workbook is saved in place first. It is then saved again under
            // Utils.ParseFilename's name, but only if that name differs.
            if (hdxFile == null)
            {
                hdxFile = new HdxFile();
                hdxFile.StaffGuid = HdxAddInConfig.StaffGUID;
                fileDlg.IsNewFile = true;
                Globals.ThisAddIn.Application.ActiveWorkbook.Save();
                string workbookName = Globals.ThisAddIn.Application.ActiveWorkbook.Name;
                string newWorkbookName = Utils.ParseFilename(workbookName);

                if (newWorkbookName != workbookName)
                {
                    object missing = Type.Missing;
                    Globals.ThisAddIn.Application.ActiveWorkbook.SaveAs(newWorkbookName, missing, missing, missing, missing, missing,
                        Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, missing, missing, missing, missing, missing);                
                }

                // These are read after any SaveAs, so they reflect the renamed workbook.
                hdxFile.Filename = Globals.ThisAddIn.Application.ActiveWorkbook.Name;
                hdxFile.FullPath = Globals.ThisAddIn.Application.ActiveWorkbook.FullName;
            }

            // IsNewFile is set on every path: false for a registered entry and true for a new one.
            fileDlg.HDXFile = hdxFile;
            fileDlg.ShowDialog();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The resource names are scanned in order, and the full text of the first case-insensitive
        /// match is returned, or null if none matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
