/*
 * Uploads one local file to a remote service as a multipart HTTP POST, along with a single form
 * field named QOBJ that describes it. Upload asks BuildUploadRequest for that field.
 * BuildUploadRequest first runs BuildHDXFilename, which can rewrite the selected file's names and
 * timestamp, then wraps the "&"-joined fields and BuildHDXQuery's ";"-joined attributes between
 * "QOBJ::" and "::QOBJ". UploadFiles buffers the whole body in memory before sending it.
 * SelectedFile and the other properties must be set before Upload, because every builder reads
 * them.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace AldaVio
{
    class FileUpload
    {
        private const String HDX_PREFIX = "HDX";
        private const String TEMPLATE_PREFIX = "TMP";
        private const String ApplicationName = "MilaNix Microsoft Excel Add-in";
        /// <summary>
        /// Starts as null; concatenating a null string yields an empty string, so an unset link
        /// leaves empty slots in both the stored name and the query.
        /// </summary>
        private String _linkGuid = null;
        private String _linkTableName = "mat";
        private String _action = "I";
        private String _serviceTableName = "esq.AttachmentTable";
        private long _currentDateTime = 0;
        private HdxFile _selectedFile;
        private bool _overWrite = false;
        private bool _isTemplateFile = false;
        private string _serviceName = null;
        /// <summary>
        /// Starts as true, so the stored name is rebuilt unless the caller clears this flag and
        /// also sets OverWrite.
        /// </summary>
        private bool _isNewFile = true;
        /// <summary>
        /// Joins the fields of the composed stored name.
        /// </summary>
        private string separator = "~";

        public HdxFile SelectedFile
        {
            get { return _selectedFile; }
            set { _selectedFile = value; }
        }

        public String LinkTableName
        {
            get { return _linkTableName; }
            set { _linkTableName = value; }
        }

        public String LinkGuid
        {
            get { return _linkGuid; }
            set { _linkGuid = value; }
        }

        public String Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public String ServiceTableName
        {
            get { return _serviceTableName; }
            set { _serviceTableName = value; }
        }

        public long CurrentDateTime
        {
            get { return _currentDateTime; }
            set { _currentDateTime = value; }
        }

        public bool OverWrite
        {
            get { return _overWrite; }
            set { _overWrite = value; }
        }

        public bool IsTemplateFile
        {
            get { return _isTemplateFile; }
            set { _isTemplateFile = value; }
        }

        public bool IsNewFile
        {
            get { return _isNewFile; }
            set { _isNewFile = value; }
        }

        public string ServiceName 
        {
            get { return _serviceName; } 
            set { _serviceName = value; }
        }


        /// <summary>
        /// Always refreshes LastUpdateTimestamp from the file's last-write time. It composes
        /// HdxFilename only when not overwriting, or when the file is new. When OverWrite is true
        /// and IsNewFile is false, Filename and HdxFilename keep whatever the caller set.
        /// </summary>
        private void BuildHDXFilename()
        {
            DateTime dtModified = System.IO.File.GetLastWriteTime(this.SelectedFile.FullPath);
           this.SelectedFile.LastUpdateTimestamp = Utils.GetTimeInMilseconds(dtModified);
          
            // The extension keeps its dot: "C:\\docs\\q1.xlsx" gives ".xlsx". If the path has no
            // dot, LastIndexOf returns -1 and Substring(-1) throws ArgumentOutOfRangeException.
            int i = this.SelectedFile.FullPath.LastIndexOf(".");
            string ext = this.SelectedFile.FullPath.Substring(i);
                   
            if (!this.OverWrite || IsNewFile)
            {
                // Quotes, percent signs, tildes, ampersands and semicolons are stripped because "~"
                // separates the fields of the stored name, "&" and ";" those of the request, and
                // the other two would travel unescaped inside the query string.
                this.SelectedFile.Filename = this.SelectedFile.Filename.Replace("'","").Replace("%","").Replace("~","").Replace("&","").Replace(";","");

                if (this.IsTemplateFile)
                {
                    // A template name carries only the prefix and the cleaned file name, for
                    // example "TMP~report.xlsx".
                    this.SelectedFile.HdxFilename = TEMPLATE_PREFIX + separator + this.SelectedFile.Filename;
                }
                else
                {
                    // Nine fields in fixed order, each in its ToString form: prefix, name,
                    // timestamp, profile id, private flag, link guid, link table, staff guid,
                    // extension. For example, name "q1", timestamp 123, profile "P", flag F, guid
                    // "g", table "mat" and staff "s" give "HDX~q1~123~P~F~g~mat~s~.xlsx".
                    this.SelectedFile.HdxFilename = HDX_PREFIX + separator + this.SelectedFile.Filename + separator + this.SelectedFile.LastUpdateTimestamp.ToString() + separator + HdxConnectionParams.HdxProfileId + separator + this.SelectedFile.IsPrivate + separator + this.LinkGuid + separator + this.LinkTableName + separator + this.SelectedFile.StaffGuid + separator + ext;
                }
 
            }
        }
        
        /// <summary>
        /// Returns key=value pairs joined by ";". A non-template file links to LinkGuid and
        /// LinkTableName and adds checkin_dtg, plus the bates and revision pairs when present. A
        /// template links to the configured staff guid under table "sta" and omits those pairs.
        /// HdxFilename must already be composed, so BuildUploadRequest runs BuildHDXFilename first.
        /// </summary>
        private string BuildHDXQuery()
        {
            string queryString;
            // Values are joined with ";" and "=" and no escaping, and the request's fields with
            // "&", so "&" and ";" are stripped from the description.
            if (this.SelectedFile.FileDescription != null)
                this.SelectedFile.FileDescription = this.SelectedFile.FileDescription.Replace("&", "").Replace(";", "");
            if (!this.IsTemplateFile)
            {
                queryString = "esq.attachment.link_guid=" + this.LinkGuid +
                    ";esq.attachment.link_table=" + this.LinkTableName +
                    ";esq.attachment.file_name=" + this.SelectedFile.HdxFilename +
                    ";esq.attachment.file_index_name=" + this.SelectedFile.Filename +
                    ";esq.attachment.dtg=" + this.SelectedFile.LastUpdateTimestamp.ToString() +
                    ";esq.attachment.staff_guid=" + this.SelectedFile.StaffGuid +
                    ";esq.attachment.description=" + this.SelectedFile.FileDescription +
                    ";esq.attachment.checkin_dtg=" + this.SelectedFile.CheckinTimestamp.ToString() +
                    ";esq.attachment.private=" + this.SelectedFile.IsPrivate;
                
                // Each optional pair is appended only when its value is non-null and non-empty, so
                // absent values add nothing rather than an empty "key=".
                if (this.SelectedFile.BatesStamp != null && this.SelectedFile.BatesStamp.Length > 0)
                {
                    queryString = queryString + ";esq.attachment.bates_stamp=" + this.SelectedFile.BatesStamp;
                }

                if (this.SelectedFile.RevisionAttachemntName != null && this.SelectedFile.RevisionAttachemntName.Length > 0)
                {
                    queryString = queryString + ";esq.attachment.revision_attachment_name=" + this.SelectedFile.RevisionAttachemntName;
                }

                if (this.SelectedFile.RevisionAttachmentGuid != null && this.SelectedFile.RevisionAttachmentGuid.Length > 0)
                {
                    queryString = queryString + ";esq.attachment.revision_attachment_guid=" + this.SelectedFile.RevisionAttachmentGuid;
                }
            }
            else
            {
                queryString = "esq.attachment.link_guid=" + HdxAddInConfig.StaffGUID +
                   ";esq.attachment.link_table=sta" +
                   ";esq.attachment.file_name=" + this.SelectedFile.HdxFilename +
                   ";esq.attachment.file_index_name=" + this.SelectedFile.Filename +
                   ";esq.attachment.dtg=" + this.SelectedFile.LastUpdateTimestamp.ToString() +
                   ";esq.attachment.staff_guid=" + this.SelectedFile.StaffGuid +
                   ";esq.attachment.description=" + this.SelectedFile.FileDescription +
                   ";esq.attachment.private=" + this.SelectedFile.IsPrivate;
            }

            // The record type and subtype pairs apply to template and non-template files alike.
            if (this.SelectedFile.DocTypeGUID != null && this.SelectedFile.DocTypeGUID.Length > 0)
            {
                queryString = queryString + ";esq.attachment.record_type_guid=" + this.SelectedFile.DocTypeGUID;
            }

            if (this.SelectedFile.DocSubtypeGUID != null && this.SelectedFile.DocSubtypeGUID.Length > 0)
            {
                queryString = queryString + ";esq.attachment.record_subtype_guid=" + this.SelectedFile.DocSubtypeGUID;
            }

            // The session and mobile ids always close the query, whichever branch built it.
            queryString = queryString + ";HDXLID=" + HdxConnectionParams.HdxSessionId + ";HDXMOB=" + HdxConnectionParams.HdxMobileId;
            return queryString;
        }

        /// <summary>
        /// BuildHDXFilename must run first, because HdxFilename appears both as its own "&amp;"
        /// field and inside the query. With ServiceName null the result is
        /// "QOBJ::iid&amp;profile&amp;app&amp;I&amp;esq.AttachmentTable&amp;name&amp;query::QOBJ".
        /// With ServiceName set, "houdini" leads and ServiceName sits between the table and the
        /// name, adding two fields.
        /// </summary>
        private string BuildUploadRequest()
        {
            BuildHDXFilename();
            this.CurrentDateTime = Utils.GetTimeInMilseconds(System.DateTime.Now);
            string strQOBJ = "";
            if (this.ServiceName != null)
            {
                strQOBJ = "QOBJ" + "::" + "houdini&" + HdxConnectionParams.HdxIIDValue + "&" + HdxConnectionParams.HdxProfileId + "&" + ApplicationName + "&" + this.Action + "&"
                + this.ServiceTableName + "&" + this.ServiceName + "&" + this.SelectedFile.HdxFilename + "&" + BuildHDXQuery() + "::" + "QOBJ";
            }
            else
            {
                strQOBJ = "QOBJ" + "::" + HdxConnectionParams.HdxIIDValue + "&" + HdxConnectionParams.HdxProfileId + "&" + ApplicationName + "&" + this.Action + "&"
                + this.ServiceTableName + "&" + this.SelectedFile.HdxFilename + "&" + BuildHDXQuery() + "::" + "QOBJ";
            }
 
            return strQOBJ;
        }

        public void Upload()
        { 
            HttpWebRequest request = WebRequest.Create(HdxConnectionParams.HdxURL) as HttpWebRequest;
            request.Method = "POST";
            request.ContentType = "multipart/form-data";
            request.KeepAlive = true;
            // Building the field also updates SelectedFile's stored name and timestamp, before the
            // file itself is read.
            string uploadString=BuildUploadRequest();
            // Exactly one file, the selected one, goes into the body, under part name "file0".
            String[] fileNames = new String[] { this.SelectedFile.FullPath };
            NameValueCollection nvc=new NameValueCollection();            
            nvc.Add("QOBJ",uploadString);            
            UploadFiles(fileNames,nvc);    
        }

        /// <summary>
        /// Each form field is written as "\r\n--boundary", its header and its value. A boundary
        /// line then opens the first file part, and each file's header and bytes are followed by
        /// another boundary line. Everything goes into a MemoryStream first so ContentLength can be
        /// set before the request stream opens.
        /// </summary>
        private void UploadFiles( String[] files, NameValueCollection nvc ) 
        {
            // The boundary is a dash run plus the current tick count in hex; a tick count of 255
            // would append "ff". It is not checked against the content.
            String boundary = "----------------------------" +
            DateTime.Now.Ticks.ToString("x");

            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(HdxConnectionParams.HdxURL);
            httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = true;
            // DefaultCredentials supplies the current Windows user's credentials if the server
            // asks for authentication.
            httpWebRequest.Credentials =
            System.Net.CredentialCache.DefaultCredentials;

            Stream memStream = new System.IO.MemoryStream();

            byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" +
            boundary + "\r\n");
            String nvcStrTemplate =  "\r\n--" +
            boundary +
            "\r\nContent-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}";

            if (nvc != null)
            {
                // The NameValueCollection indexer joins multiple values under one key with commas,
                // so such a key becomes one part.
                foreach (string key in nvc.Keys)
                {
                    String formitem = string.Format(nvcStrTemplate, key,
                    nvc[key]);
                    byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
                    memStream.Write(formitembytes, 0, formitembytes.Length);
                }
            }
            memStream.Write(boundarybytes, 0, boundarybytes.Length);

            string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; " + "filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";

            for (int i = 0; i < files.Length; i++)
            {
                // The part's filename is the text after the last backslash: "C:\\a\\b.xlsx" gives
                // "b.xlsx". With no backslash, j is -1 and the whole path is used.
                int j = files[i].LastIndexOf("\\");
                String fileName = files[i].Substring(j + 1, files[i].Length - j - 1);
                String header = String.Format(headerTemplate, "file" + i, fileName);
                byte[] headerbytes = System.Text.Encoding.UTF8.GetBytes(header);

                memStream.Write(headerbytes, 0, headerbytes.Length);

                // FileShare.ReadWrite lets the file be read even while another process holds it
                // open for writing.
                FileStream fileStream = new FileStream(files[i],
                FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Copies in 1024-byte chunks until Read returns 0 at end of file.
                byte[] buffer = new byte[1024];
                int bytesRead = 0;
                while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) !=
                0)
                {
                    memStream.Write(buffer, 0, bytesRead);
                }
                memStream.Write(boundarybytes, 0, boundarybytes.Length);

                fileStream.Close();
            }

            // The length is exact only because the entire body is already buffered.
            httpWebRequest.ContentLength = memStream.Length;

            Stream requestStream = httpWebRequest.GetRequestStream();

            // Rewinds the buffer before reading it back. The copy into tempBuffer briefly holds
            // the body twice, so memory use is about double the file size.
            memStream.Position = 0;
            byte[] tempBuffer = new byte[memStream.Length];
            memStream.Read(tempBuffer, 0, tempBuffer.Length);
            memStream.Close();
            requestStream.Write(tempBuffer, 0, tempBuffer.Length);
            requestStream.Close();

            try
            {
                // The response is awaited only to complete the exchange; its content is not
                // examined, and any exception here is passed on to the caller.
                httpWebRequest.GetResponse();
            }
            finally
            {
                // Abort in the finally block releases the connection whether GetResponse succeeds
                // or throws.
                httpWebRequest.Abort();
                httpWebRequest = null;
            }
        }
    }
}
