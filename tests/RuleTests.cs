/*
 * Pins the rules the jobs depend on: reading stored names, millisecond time conversion, the URL
 * rewrite, character stripping on upload, the document type placeholder, overwrite and revision
 * naming. The tests reach private handlers and fields by reflection through Invoke and Field, so
 * renaming any of them fails these tests. Static configuration set by a test is reset in a finally
 * block.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AldaVio.Tests
{
    // The rules the jobs rest on
    public class RuleTests : IClassFixture<ServerFixture>
    {
        private static readonly DateTime Written = JobTests.Written;
        private readonly ServerFixture _server;

        public RuleTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void Utils_ParseFilenameAndIsEmailAttachment_ReadStoredNames()
        {
            // ParseFilename returns the second "~" field of a stored name and passes a plain name
            // through unchanged.
            Assert.Equal("Brief.xlsx", Utils.ParseFilename("HDX~Brief.xlsx~1700000000000~bob~N~m1~mat~s1~.xlsx"));
            Assert.Equal("Brief.xlsx", Utils.ParseFilename("Brief.xlsx"));

            // Only the "EML~" prefix marks an email attachment; null gives false rather than an
            // exception.
            Assert.True(Utils.IsEmailAttachment("EML~note.xlsx"));
            Assert.False(Utils.IsEmailAttachment("HDX~Brief.xlsx~1700000000000~bob~N~m1~mat~s1~.xlsx"));
            Assert.False(Utils.IsEmailAttachment(null));
        }

        [Fact]
        public void Utils_TimesAreMillisecondsSince1970Utc_BothWays()
        {
            Assert.Equal(0, Utils.GetTimeInMilseconds(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)));
            // The conversion back returns local time, so it is turned to UTC before comparing with
            // the epoch.
            Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), Utils.GetLocalDateTimeFromMilSeconds(0).ToUniversalTime());
            Assert.Equal(DateTimeKind.Local, Utils.GetLocalDateTimeFromMilSeconds(0).Kind);

            // The input is local time, so the conversion must take away the local offset to reach
            // 1700000000000 on any machine.
            Assert.Equal(1700000000000, Utils.GetTimeInMilseconds(Written.ToLocalTime()));
            Assert.Equal(Written.ToLocalTime(), Utils.GetLocalDateTimeFromMilSeconds(1700000000000));
        }

        [Fact]
        public void HdxFile_StaffNameIsTheFourthField()
        {
            HdxFile file = new HdxFile();
            file.HdxFilename = "HDX~Brief.xlsx~1700000000000~bob~N~m1~mat~s1~.xlsx";
            Assert.Equal("bob", file.StaffName);

            // Cut off after the fourth field, the getter must throw an ArgumentException or a
            // subclass, so it needs more fields than the one it returns.
            file.HdxFilename = "HDX~Brief.xlsx~1700000000000~bob";
            Assert.ThrowsAny<ArgumentException>(() => file.StaffName);
        }

        [Fact]
        public void HdxUrl_EsqBecomesSrb()
        {
            string before = HdxConnectionParams.HdxURL;
            try
            {
                HdxConnectionParams.HdxURL = "https://app1.example.test/acme/esq";
                // Reading back gives the "/SRB" form, so the restore below turns it back into
                // "/esq" before setting it.
                Assert.Equal("https://app1.example.test/acme/SRB", HdxConnectionParams.HdxURL);
            }
            finally
            {
                HdxConnectionParams.HdxURL = before.Replace("/SRB", "/esq");
            }
        }

        [Fact]
        public void FileUpload_StripsQuotesPercentsAndTildesFromTheName()
        {
            FileUpload upload = JobTests.NewUpload(_server.MakeFile("O'Brien 50%~draft.xlsx", Written));
            upload.LinkGuid = "m1";
            upload.Upload();

            // The apostrophe, percent sign and tilde are removed; a tilde left in would add a
            // field to the "~"-separated stored name.
            Assert.Equal("OBrien 50draft.xlsx", upload.SelectedFile.Filename);
            Assert.Equal("HDX~OBrien 50draft.xlsx~1700000000000~bob~N~m1~mat~s1~.xlsx", upload.SelectedFile.HdxFilename);
            JobTests.AssertDownloads(upload.SelectedFile.FullPath, upload.SelectedFile.HdxFilename);

            // "&" and ";" separate the request's fields
            upload = JobTests.NewUpload(_server.MakeFile("Q&A; notes.xlsx", Written));
            upload.SelectedFile.FileDescription = "Q&A; notes";
            upload.LinkGuid = "m1";
            upload.Upload();

            // Both "&" and ";" are removed from the description, and the stored name carries the
            // stripped text.
            Assert.Equal("QA notes", upload.SelectedFile.FileDescription);
            Assert.Equal("HDX~QA notes.xlsx~1700000000000~bob~N~m1~mat~s1~.xlsx", upload.SelectedFile.HdxFilename);
            JobTests.AssertDownloads(upload.SelectedFile.FullPath, upload.SelectedFile.HdxFilename);
        }

        [Fact]
        public void OpenFile_TheTypePlaceholderClearsTheSubtype()
        {
            // Index 0 of the type combo is the placeholder, so index 1 below selects the single
            // type "Letter" with key "t1".
            HdxAddInConfig.DocumentTypeList = new SortedList { { "t1", "Letter" } };
            HdxAddInConfig.DocumentTypeNameList = new ArrayList { "Letter" };
            HdxAddInConfig.DocumentSubTypeNameList = new ArrayList { "Signed" };
            try
            {
                using (OpenFile open = new OpenFile())
                {
                    Invoke(open, "PopulateDocumentTypeList");
                    ((ComboBox)open.Controls.Find("cbDocTypeList", true)[0]).SelectedIndex = 1;
                    // As the server answers for a type with subtypes
                    HdxAddInConfig.DocumentSubTypeList = new SortedList { { "st1", "Signed" } };
                    Invoke(open, "PopulateDocumentSubTypeList");
                    ((ComboBox)open.Controls.Find("cbDocSubTypeList", true)[0]).SelectedIndex = 1;
                    // The chosen subtype is kept by its key, not its display name.
                    Assert.Equal("st1", Field(open, "_selectedDocSubType"));

                    ((ComboBox)open.Controls.Find("cbDocTypeList", true)[0]).SelectedIndex = 0;
                    // Going back to the placeholder clears both the type and the subtype, so no
                    // stale subtype key outlives its type.
                    Assert.Equal("", Field(open, "_selectedDocType"));
                    Assert.Equal("", Field(open, "_selectedDocSubType"));
                }
            }
            finally
            {
                HdxAddInConfig.DocumentTypeList = null;
                HdxAddInConfig.DocumentSubTypeList = null;
            }
        }

        private static object Field(object form, string name)
        {
            // A renamed field makes GetField return null, and GetValue then throws
            // NullReferenceException.
            return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void FileUpload_OverwriteOfAnExistingFileKeepsItsStoredName()
        {
            FileUpload upload = JobTests.NewUpload(_server.MakeFile("Brief.xlsx", Written));
            upload.SelectedFile.HdxFilename = "HDX~Brief.xlsx~1600000000000~ann~N~m1~mat~s0~.xlsx";
            upload.IsNewFile = false;
            upload.OverWrite = true;
            upload.Upload();

            // Overwriting keeps the earlier time, owner and staff fields while the download
            // returns the new bytes.
            Assert.Equal("HDX~Brief.xlsx~1600000000000~ann~N~m1~mat~s0~.xlsx", upload.SelectedFile.HdxFilename);
            JobTests.AssertDownloads(upload.SelectedFile.FullPath, upload.SelectedFile.HdxFilename);
        }

        [Fact]
        public void UploadFileSetting_NewRevisionNamesTheTopLevelFile()
        {
            // A revision guid of "0" marks a top-level file, so it becomes its own revision: its
            // own guid "a1" and name, and "Y" in the private field.
            HdxFile opened = UploadRevision("0");
            Assert.Equal("a1", opened.RevisionAttachmentGuid);
            Assert.Equal("Brief.xlsx", opened.RevisionAttachemntName);
            Assert.Equal("HDX~Brief.xlsx~1700000000000~bob~Y~m1~mat~s1~.xlsx", opened.HdxFilename);

            // Any other guid is already a top-level file's, so the given guid and name are kept.
            HdxFile revision = UploadRevision("a0");
            Assert.Equal("a0", revision.RevisionAttachmentGuid);
            Assert.Equal("Top.xlsx", revision.RevisionAttachemntName);
        }

        // Saves a file opened from the server through the dialog, left as it opens: a new
        // revision, with Private ticked.
        private HdxFile UploadRevision(string revisionAttachmentGuid)
        {
            HdxFile file = JobTests.NewUpload(_server.MakeFile("Brief.xlsx", Written)).SelectedFile;
            file.AttachmentGUID = "a1";
            file.AssociatedMatterGuid = "m1";
            file.RevisionAttachmentGuid = revisionAttachmentGuid;
            file.RevisionAttachemntName = "Top.xlsx";
            file.IsPrivate = "Y";
            UploadFileSetting dialog = new UploadFileSetting();
            dialog.IsNewFile = false;
            dialog.HDXFile = file;
            // The load handler runs before the upload handler, as it would when the form opens;
            // the dialog is never shown.
            Invoke(dialog, "UploadFileSetting_Load");
            Invoke(dialog, "btnUpload_Click");
            JobTests.AssertDownloads(file.FullPath, file.HdxFilename);
            return file;
        }

        private static void Invoke(object dialog, string handler)
        {
            MethodInfo method = dialog.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            // Event handlers get the dialog as sender and EventArgs.Empty; a parameterless method
            // is called with no arguments.
            method.Invoke(dialog, method.GetParameters().Length == 0 ? null : new object[] { dialog, EventArgs.Empty });
        }
    }
}
