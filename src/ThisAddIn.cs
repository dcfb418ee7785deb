using System.Collections;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace AldaVio
{
    /// <summary>
    /// The class the host creates when it loads the add-in. It keeps the session's state: whether
    /// Setup has succeeded, the matters found last and the files opened from the server.
    /// </summary>
    public class ThisAddIn
    {
        // Set by a successful Setup; each session starts without one.
        public static bool bSetup = false;

        // Matter label to matter GUID, filled by Utils.GetMatterList
        public static Hashtable MatterList = new Hashtable();

        private static ArrayList _activeHdxFiles = new ArrayList();

        // The Excel application the add-in was loaded into
        public Excel.Application Application;

        public ThisAddIn(Excel.Application application)
        {
            this.Application = application;
            Globals.ThisAddIn = this;
        }

        // The ribbon object handed to the host, which asks it for its XML and calls its callbacks
        public Office.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new MilaNixRibbon();
        }

        public static void AddActiveHdxFile(HdxFile hdxFile)
        {
            _activeHdxFiles.Add(hdxFile);
        }

        // Files opened from or saved to the server in this session
        public static ArrayList GetActiveHdxFileList
        {
            get { return _activeHdxFiles; }
        }
    }

    internal static class Globals
    {
        // The loaded add-in
        internal static ThisAddIn ThisAddIn;
    }
}
