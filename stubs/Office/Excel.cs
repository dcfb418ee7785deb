// Stand-in for the Microsoft.Office.Interop.Excel types that the add-in uses. Excel is not on
// these machines: a workbook here is a file on disk whose bytes are kept while it is open.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public class Application
    {
        private readonly Workbooks _workbooks;

        public Application()
        {
            _workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks
        {
            get { return _workbooks; }
        }

        public Workbook ActiveWorkbook { get; internal set; }
    }

    public class Workbooks : IEnumerable
    {
        private readonly Application _application;
        private readonly List<Workbook> _open = new List<Workbook>();

        internal Workbooks(Application application)
        {
            _application = application;
        }

        public int Count
        {
            get { return _open.Count; }
        }

        // Opens an existing file, a relative name against the current folder, and makes it the
        // active workbook. A missing file throws FileNotFoundException.
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format,
            object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin,
            object Delimiter, object Editable, object Notify, object Converter, object AddToMru,
            object Local, object CorruptLoad)
        {
            string fullName = Path.GetFullPath(Filename);
            Workbook workbook = new Workbook(fullName, File.ReadAllBytes(fullName));
            _open.Add(workbook);
            _application.ActiveWorkbook = workbook;
            return workbook;
        }

        public IEnumerator GetEnumerator()
        {
            return _open.GetEnumerator();
        }
    }

    public class Workbook
    {
        private readonly byte[] _content;

        internal Workbook(string fullName, byte[] content)
        {
            FullName = fullName;
            _content = content;
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return Path.GetFileName(FullName); }
        }

        public void Save()
        {
            File.WriteAllBytes(FullName, _content);
        }

        // Writes a copy under the new name, which the workbook takes from then on.
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
            object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout,
            object Local)
        {
            FullName = Path.GetFullPath((string)Filename);
            Save();
        }
    }
}
