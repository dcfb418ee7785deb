/*
 * Drives the add-in's own classes end to end: the ribbon it hands Excel, a query stopped by the
 * licence check, uploads and authenticated downloads through the fixture's in-process server, and
 * the forms' resources. The tests share static state in HdxConnectionParams (URL, session id) and
 * the fixture's server. A test that changes the URL restores it in a finally block. The helpers
 * NewUpload, DownloadUrl and AssertDownloads are internal static so that RuleTests can reuse them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace AldaVio.Tests
{
    // One test a job, through the add-in's own classes against the server stand-in.
    public class JobTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Last-write time given to every file the tests make; as milliseconds since 1970 it is
        /// 1700000000000, the third field of the stored names asserted here and in RuleTests.
        /// </summary>
        internal static readonly DateTime Written = new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc);
        private readonly ServerFixture _server;

        public JobTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void Load_HandsTheHostARibbonWhoseCallbacksExist()
        {
            ThisAddIn addIn = new ThisAddIn(new Excel.Application());
            Office.IRibbonExtensibility ribbon = addIn.CreateRibbonExtensibilityObject();
            XElement customUI = XElement.Parse(ribbon.GetCustomUI("Microsoft.Excel.Workbook"));

            // Constructing the add-in is what registers it as Globals.ThisAddIn.
            Assert.Same(addIn, Globals.ThisAddIn);
            AssertCallback(ribbon, (string)customUI.Attribute("onLoad"), typeof(Office.IRibbonUI));
            var buttons = customUI.Descendants().Where(e => e.Name.LocalName == "button").ToList();
            // Exactly three buttons, in this order; any extra or renamed button fails here.
            Assert.Equal(new[] { "Open", "Save", "Setup" }, buttons.Select(b => (string)b.Attribute("label")));
            foreach (XElement button in buttons)
                AssertCallback(ribbon, (string)button.Attribute("onAction"), typeof(Office.IRibbonControl));
        }

        /// <summary>
        /// Looks up a public instance method by the name the ribbon XML gives and requires exactly
        /// one parameter of the expected type, since the host calls the callback with that one
        /// argument; a missing attribute makes GetMethod throw ArgumentNullException.
        /// </summary>
        private static void AssertCallback(object ribbon, string name, Type argument)
        {
            MethodInfo method = ribbon.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
            Assert.NotNull(method);
            Assert.Equal(new[] { argument }, method.GetParameters().Select(p => p.ParameterType));
        }

        [Fact]
        public void Query_StopsAtTheLicenceCheck()
        {
            // The query is expected to set the session id on the way to the licence check, so it
            // is blanked first to prove it was set by this call.
            HdxConnectionParams.HdxSessionId = "";
            HdxDataBus2 dataBus = new HdxDataBus2();
            bool calledBack = false;

            Assert.Throws<FormatException>(() => dataBus.SendQuery("esq.MatterTable", "R", "", "",
                delegate { calledBack = true; }, false, 1));
            // The failure comes before any result, so the callback never runs and no record set is
            // kept.
            Assert.False(calledBack);
            Assert.Null(dataBus.HdxRecordSet);
            Assert.NotEqual("", HdxConnectionParams.HdxSessionId);

            // With the session id now set, the same query without a callback must return without
            // throwing, because any exception fails the test.
            dataBus.SendQuery("esq.MatterTable", "R", "", "", null, false, 1);
        }

        [Fact]
        public void Save_UploadsAFileForAMatterAndATemplate_ThatDownloadOnlyWithTheIrisPassword()
        {
            string path = _server.MakeFile("Brief.xlsx", Written);
            FileUpload upload = NewUpload(path);
            upload.LinkGuid = "m1";
            upload.Upload();
            // Stored name fields, split on "~": prefix, file name, write time in milliseconds, the
            // fixture's profile id, private flag, LinkGuid, "mat", StaffGuid, extension.
            Assert.Equal("HDX~Brief.xlsx~1700000000000~bob~N~m1~mat~s1~.xlsx", upload.SelectedFile.HdxFilename);
            AssertDownloads(path, upload.SelectedFile.HdxFilename);

            FileUpload template = NewUpload(path);
            template.IsTemplateFile = true;
            template.Upload();
            // A template is stored under the prefix and file name alone, with no time, owner or
            // matter fields.
            Assert.Equal("TMP~Brief.xlsx", template.SelectedFile.HdxFilename);
            AssertDownloads(path, "TMP~Brief.xlsx");

            WebClient intruder = new WebClient();
            intruder.Credentials = new NetworkCredential("iris", "wrong");
            WebException refused = Assert.Throws<WebException>(() => intruder.DownloadData(DownloadUrl("TMP~Brief.xlsx")));
            // A wrong password gets HTTP 401 instead of the file.
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);

            // An upload the server rejects reaches the caller
            string url = HdxConnectionParams.HdxURL;
            // The setter rewrites a trailing "/esq" to "/SRB", so the URL is given in "/esq" form;
            // the path the server does not serve makes the upload fail.
            HdxConnectionParams.HdxURL = url.Replace("/SRB", "/none/esq");
            try
            {
                Assert.Throws<WebException>(() => NewUpload(path).Upload());
            }
            finally
            {
                HdxConnectionParams.HdxURL = url.Replace("/SRB", "/esq");
            }
        }

        /// <summary>
        /// Builds an upload for a non-private file from staff "s1"; callers set LinkGuid,
        /// IsTemplateFile or other flags before Upload.
        /// </summary>
        internal static FileUpload NewUpload(string path)
        {
            HdxFile file = new HdxFile();
            file.Filename = Path.GetFileName(path);
            file.FullPath = path;
            file.IsPrivate = "N";
            file.StaffGuid = "s1";
            FileUpload upload = new FileUpload();
            upload.SelectedFile = file;
            return upload;
        }

        // The ribbon's download address
        internal static string DownloadUrl(string hdxFilename)
        {
            // For example a URL ending "/SRB" and the name "TMP~Brief.xlsx" give
            // ".../esb/ext/repository/files/TMP~Brief.xlsx".
            return HdxConnectionParams.HdxURL.Replace("/SRB", "/esb/ext/repository/files/") + hdxFilename;
        }

        internal static void AssertDownloads(string original, string hdxFilename)
        {
            WebClient client = new WebClient();
            client.Credentials = new NetworkCredential("iris", ServerFixture.IrisPassword);
            // Byte-for-byte comparison, so a truncated or altered upload fails.
            Assert.Equal(File.ReadAllBytes(original), client.DownloadData(DownloadUrl(hdxFilename)));
        }

        [Fact]
        public void Screens_LoadTheirResources_AndMatterDetailOpensEmptyBehindTheLicenceCheck()
        {
            foreach (Type screen in new[] { typeof(OpenFile), typeof(HdxAddInConfig), typeof(UploadFileSetting) })
            {
                // Constructing each form runs its designer code, which throws if a resource it
                // loads is missing; the using disposes the form at once.
                using (Form form = (Form)Activator.CreateInstance(screen))
                    Assert.IsType<Icon>(new ComponentResourceManager(screen).GetObject("$this.Icon"));
            }
            Assert.IsType<Bitmap>(new ComponentResourceManager(typeof(OpenFile)).GetObject("btnMatterInfo.Image"));
            using (OpenFile open = new OpenFile())
            {
                // The revision grid shows HdxFile properties by name
                foreach (DataGridViewColumn column in ((DataGridView)open.Controls.Find("gridRevisionList", true)[0]).Columns)
                    Assert.NotNull(typeof(HdxFile).GetProperty(column.DataPropertyName));
            }

            using (MatterDetail detail = new MatterDetail("m1", "Smith v. Jones"))
            {
                Assert.IsType<Icon>(new ComponentResourceManager(typeof(MatterDetail)).GetObject("$this.Icon"));
                Assert.Equal("Smith v. Jones", detail.Controls.Find("lblTitle", true)[0].Text);
                // The matter and client boxes stay empty, so nothing is filled in before the
                // licence check.
                Assert.Equal("", detail.Controls.Find("txtMatterDetails", true)[0].Text);
                Assert.Equal("", detail.Controls.Find("txtClientDetail", true)[0].Text);
            }
        }
    }
}
