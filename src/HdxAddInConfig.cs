/*
 * Collects a server URL, an optional firm name, a login name and two passwords, checks them
 * against the server and stores them in the app config and the registry. All state is static, so
 * after setup other code reads the session values and cached lookups through the static
 * properties. A save runs btnSave_Click, which normalises the URL and skips work if nothing
 * changed, then GetStaffGUID, which calls ValidateSettings, CheckServerVersion and the staff,
 * calendar, super-user and document-type queries in that order. Each query goes through
 * HdxDataBus2.SendQuery with a callback that writes a static field. Flags such as bValidate and
 * _validVersion are read right after SendQuery returns, so a result only counts if its callback
 * has already run by then.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace AldaVio
{
    public partial class HdxAddInConfig : Form
    {
        // Configure attributes
        private static string _serverURL; //URL for MilaNix server
        /// <summary>
        /// Filled from txtDomain, or taken from the URL's frm parameter. ValidateSettings uses it
        /// to build the app host path it probes.
        /// </summary>
        private static string _domain; //Houdini Web firm name
        /// <summary>
        /// Stays null until a save or ValidateSettings loads it. Other values are stored protected
        /// and held here in plain form.
        /// </summary>
        private static string _irisPassword = null;    // password used by IRIS in this session
        private static string _userName;   // name of the current user, if logs in from this add-in
        private static string _userPassword;   // password of the current user, if logs in from this add-in 

        /// <summary>
        /// Set only when the staff query returns exactly one record. GetStaffGUID clears it before
        /// each lookup, so a null means no unique match.
        /// </summary>
        private static string _staffGUID;      // staff GUID of the current user
        /// <summary>
        /// Written by getStaffCalendarId on a single match. Nothing here clears it, so a failed
        /// lookup keeps the old value.
        /// </summary>
        private static string _staffCalendarGUID; //Staff calendar GUID of the current user
        /// <summary>
        /// Set by checkSuperuser. On a query error it keeps its previous value.
        /// </summary>
        private static bool _isSuperUser = false;  // isSuperUser of the current user

        // cache docType's name and GUIDs
        private static System.Collections.SortedList _documentTypeList;
        /// <summary>
        /// Replaced as a whole on each successful subtype response, so it only holds subtypes of
        /// the last type asked for.
        /// </summary>
        private static System.Collections.SortedList _documentSubTypeList;
        /// <summary>
        /// Names are added in the order the records come back. The SortedList above is ordered by
        /// its GUID keys, so index i in the two lists does not refer to the same type.
        /// </summary>
        private static System.Collections.ArrayList _documentTypeNameList;
        private static System.Collections.ArrayList _documentSubTypeNameList;
        // cancel value for Setup
        private static bool _setupCancelled;

        //server supports batch update
        private static bool _validVersion;
        //Connection params are valid. User is able to establish a session
        private static bool bValidate;

        /// <summary>
        /// Only builds the controls. The Load handler fills them from config and the registry.
        /// </summary>
        public HdxAddInConfig()
        {
            InitializeComponent();
        }

        // Server (MilaNix) address
        public static string ServerURL
        {
            get { return _serverURL; }
            set { _serverURL = value; }
        }

        // Server (MilaNix) domain
        public static string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        // Server (MilaNix) IRIS password for current user
        public static string IrisPassword
        {
            get { return _irisPassword; }
            set { _irisPassword = value; }
        }

        // server(MilaNix) user name
        public static string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        // Server (MilaNix) user password
        public static string UserPassword
        {
            get { return _userPassword; }
            set { _userPassword = value; }
        }

        // Server (MilaNix) Staff GUID for current user
        public static string StaffGUID
        {
            get { return _staffGUID; }
            set { _staffGUID = value; }
        }

        // Server (MilaNix) Staff Calendar GUID for current user
        public static string StaffCalendarGUID
        {
            get { return _staffCalendarGUID; }
            set { _staffCalendarGUID = value; }
        }

        // isSuperUser for current user
        public static bool IsSuperUser
        {
            get { return _isSuperUser; }
            set { _isSuperUser = value; }
        }

        // Server (MilaNix) document type list
        public static SortedList DocumentTypeList
        {
            // Null until getSystemDocumentTypeResp has handled a successful response.
            get { return _documentTypeList; }
            set { _documentTypeList = value; }
        }

        // Document Type Name list for combo box
        public static ArrayList DocumentTypeNameList
        {
            get { return _documentTypeNameList; }
            set { _documentTypeNameList = value; }
        }

        // Server (MilaNix) document sub type - Associate with the selected document type
        public static SortedList DocumentSubTypeList
        {
            // Null until GetSystemDocumentSubType has run with a validated session and got a
            // successful response.
            get { return _documentSubTypeList; }
            set { _documentSubTypeList = value; }
        }

        // Document Sub Type Name list for combo box
        public static ArrayList DocumentSubTypeNameList
        {
            get { return _documentSubTypeNameList; }
            set { _documentSubTypeNameList = value; }
        }

        // Setup - cancel?
        public static bool SetupCancelled
        {
            // Only btnCancel_Click sets it in this class, and nothing here sets it back to false.
            get { return _setupCancelled; }
            set { _setupCancelled = value; }
        }

        // save btn
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Cloud check for the .net host: the URL must carry the firm in a frm query, or the
            // firm box must be filled. If neither holds, the user is asked for a firm name.
            if ((txtURI.Text.ToLower().Contains("milanix.net"))
                    && !(txtURI.Text.ToLower().Contains("milanix.net/?frm="))
                    && !(txtURI.Text.ToLower().Contains("milanix.net/index.html?frm="))
                    && (txtDomain.Text.Trim().Length <= 0))
            {
                MessageBox.Show("You must provide firm name.  Firm name is required for you to access MilaNix 2.0 in the cloud.");
                // Shows the hidden firm-name fields so the user can type one. The return leaves
                // every stored value unchanged.
                txtDomain.Visible = true;
                lblDomain.Visible = true;
                return;
            }
            
            // Cloud check for the .com host: a URL ending in esq or esq/ already names the firm
            // path. Any other .com URL needs a firm name.
            if ((txtURI.Text.ToLower().Contains("milanix.com"))
                        && !(txtURI.Text.ToLower().EndsWith("esq"))
                        && !(txtURI.Text.ToLower().EndsWith("esq/"))
                        && (txtDomain.Text.Trim().Length <= 0))
            {
                MessageBox.Show("You must provide firm name.  Firm name is required for you to access MilaNix in the cloud.");
                txtDomain.Visible = true;
                lblDomain.Visible = true;
                return;
            }

            // Both values are trimmed. The block below may overwrite them when the firm is
            // embedded in the URL.
            _serverURL = txtURI.Text.Trim();
            _domain = txtDomain.Text.Trim();

            // The firm name travels in the query string. Both URL shapes are handled, the plain
            // one and the index.html one.
            if (_serverURL.ToLower().Contains("milanix.net/?frm=")
                || _serverURL.ToLower().Contains("milanix.net/index.html?frm=")) //2.1 format
            {
                int fieldIndx = _serverURL.ToLower().IndexOf("milanix.net/?frm=");
                if (fieldIndx < 0)
                {
                    // The plain form was not found, so the index.html form must be present,
                    // because the enclosing condition matched one of the two.
                    fieldIndx = _serverURL.ToLower().IndexOf("milanix.net/index.html?frm=");
                    // The frm value runs to the next '&' or to the end of the string. Example: for
                    // a URL ending "/index.html?frm=abc&x=1", the domain becomes "abc".
                    int endIndx = _serverURL.ToLower().IndexOf("&", fieldIndx + "milanix.net/index.html?frm=".Length);
                    if (endIndx < 0)
                    {
                        endIndx = _serverURL.Length;    
                    }

                    // The domain and URL are both cut from the lowercased text, so both end up in
                    // lower case.
                    _domain = _serverURL.ToLower().Substring(fieldIndx + "milanix.net/index.html?frm=".Length, endIndx - fieldIndx - "milanix.net/index.html?frm=".Length);
                    // Keeps the text up to and including the slash after the host, dropping the
                    // path and the whole query.
                    _serverURL = _serverURL.ToLower().Substring(0, fieldIndx + "milanix.net/".Length);
                }
                else
                {
                    int endIndx = _serverURL.ToLower().IndexOf("&", fieldIndx + "milanix.net/?frm=".Length);
                    if (endIndx < 0)
                    {
                        endIndx = _serverURL.Length;
                    }

                    _domain = _serverURL.ToLower().Substring(fieldIndx + "milanix.net/?frm=".Length, endIndx - fieldIndx - "milanix.net/?frm=".Length);
                    // Same cut as the index.html branch, using the shorter prefix length.
                    _serverURL = _serverURL.ToLower().Substring(0, fieldIndx + "milanix.net/".Length);
                }
            }

            // Passwords are trimmed too, so leading or trailing spaces typed in them are dropped.
            _irisPassword = txtIRISPwd.Text.Trim();
            _userName = txtUsername.Text.Trim();
            _userPassword = txtPassword.Text.Trim();

            // Previous values for the unchanged check. The saved passwords are stored protected,
            // so they are unprotected before comparing.
            String prevUserName = ConfigurationManager.AppSettings["username"];
            String prevUserPass = Utils.Unprotect(ConfigurationManager.AppSettings["password"]);
            String prevIrisPass = Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]);

            // If setup was already done and the URL, user name and both passwords equal the saved
            // ones, ignoring case because the third argument is true, the form closes without
            // testing the connection.
            if (ThisAddIn.bSetup
                && string.Compare(_serverURL, ConfigurationManager.AppSettings["URL"], true) == 0
                && string.Compare(_irisPassword, prevIrisPass, true) == 0
                    && string.Compare(_userName, prevUserName, true) == 0
                        && string.Compare(_userPassword, prevUserPass, true) == 0)
            {
                Close();
                this.Dispose();
                return;
            }

            // Cleared so that only the version callback of this attempt can mark the server as
            // valid.
            _validVersion = false;

            //Test connection
            if (GetStaffGUID() && StaffGUID != null)
            {
                //save
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // The indexer only returns existing entries, so each key must already be present
                // in the app config's appSettings section.
                config.AppSettings.Settings["URL"].Value = _serverURL;
                config.AppSettings.Settings["username"].Value = _userName;
                config.AppSettings.Settings["password"].Value = Utils.Protect(_userPassword);
                config.AppSettings.Settings["irisPassword"].Value = Utils.Protect(_irisPassword);
                config.AppSettings.Settings["domain"].Value = _domain;
                // Writes only the changed entries. RefreshSection drops the cached section so
                // later AppSettings reads see the new values.
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

                // Marks setup as done, so a later save with identical values takes the early close
                // path above.
                ThisAddIn.bSetup = true;

                // Any registry error is swallowed. The config file has already been saved, so
                // setup still counts as successful.
                try //Save it in the registry. This is done for the users who used HdxAddInConfig before
                {
                   RegistryUtil regUtil = new RegistryUtil();
                   regUtil.Write("url", _serverURL);
                   regUtil.Write("domain", _domain);
                   regUtil.Write("username", _userName);
                   regUtil.Write("password", Utils.Protect(_userPassword));
                   regUtil.Write("iris_password", Utils.Protect(_irisPassword));
                }
                catch (Exception){}

                // Remove buttons
                btnCancel.Visible = false;
                // Both buttons are hidden so nothing can be clicked during the pause below.
                btnSave.Visible = false;
                lblComplete.Text = "Connection is successful. Setup is completed.";
                lblComplete.Visible = true;
                // Repaints now so the success text shows before Sleep blocks the UI thread for two
                // seconds.
                this.Refresh();
                System.Threading.Thread.Sleep(2000);
                Close();
                this.Dispose();
            }
            else
            {
                // failed setup
                MessageBox.Show("Setup failed: please make sure you have MilaNix 2.0 or above and you entered correct server URL, username and password.");
            }
        }

        /// <summary>
        /// Loads the settings from config when none are in memory and sets the connection
        /// parameters. For a .net URL with a firm name it finds a working app host. It then sends
        /// an hdx.USR read, and only the callback can set bValidate to true.
        /// </summary>
        private static void ValidateSettings()
        {
            //Validate the settings by sending a GET command to the server
            // fetch the user info from MilaNix
            if (string.IsNullOrEmpty(_serverURL))
            {
                    // Runs only when no URL is held in memory yet, for example when GetStaffGUID
                    // is called without the form. The passwords are unprotected from their stored
                    // form.
                    _serverURL = ConfigurationManager.AppSettings["URL"];
                    _domain = ConfigurationManager.AppSettings["domain"];
                    _irisPassword = Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]);
                    _userName = ConfigurationManager.AppSettings["username"];
                    _userPassword = Utils.Unprotect(ConfigurationManager.AppSettings["password"]);
            }
            // Setting HdxSiteID also rebuilds HdxIIDValue from the site id plus the current
            // milliseconds. The HdxMobileId setter appends the timestamp to the value passed.
            HdxConnectionParams.HdxSiteID = "527407651"; //Excel SiteID
            HdxConnectionParams.HdxMobileId = "702547156"; //Mobile SiteID
            HdxConnectionParams.HdxProfileId = _userName;
            // Clears the session id so the user query starts without one.
            HdxConnectionParams.HdxSessionId = "";
            // Reset before any check, so every early return leaves validation failed.
            bValidate = false;

            bool bValidDomain = false;
            // Host discovery applies only to the .net cloud with a firm name.
            if (_serverURL.ToLower().Contains("milanix.net")
                && _domain != null && _domain.Length > 0)
            {
                //www.<domain>.com redirects to www2, I cannot use that link for validation
                if (!_serverURL.ToLower().Contains("app")) 
                {
                    // Tries app1 to app5 in turn and keeps the first that answers OK. Example: if
                    // only app3 serves the firm's favicon, _serverURL becomes the app3 host plus
                    // the lowercased firm and "/esq".
                    for (int i = 1; i <= 5; i++)
                    {
                        try
                        {
                            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://app" + i + ".milanix.net/" + _domain.ToLower() + "/favicon.png");
                            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                            HttpStatusCode status = response.StatusCode;
                            response.Close();
                            if (status == HttpStatusCode.OK)
                            {
                                bValidDomain = true;
                                _serverURL = "https://app" + i + ".milanix.net/" + _domain.ToLower() + "/esq";
                                break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    bValidDomain = true;
                }
            }

            // A .net URL with a firm name where no host answered stops here, leaving bValidate
            // false.
            if (_serverURL.ToLower().Contains("milanix.net") 
                && _domain != null && _domain.Length > 0 && !bValidDomain)
            {
                bValidate = false;
                return;
            }

            // The setter cuts at the last "/esq" and appends "/SRB", so a URL ending "/firm/esq"
            // becomes "/firm/SRB". A URL without "/esq" makes Substring throw, and GetStaffGUID
            // reports that exception.
            HdxConnectionParams.HdxURL = _serverURL;

            HdxDataBus2 dataBus = new HdxDataBus2();

            // test the connect is valid or not
            dataBus.ServiceName = "hdx.USR";
            // The same delegate is passed again as an argument to SendQuery below.
            dataBus.CallbackMethod = processUserInfo;

            // The user name and password are sent as query parameters of the hdx.USR read.
            dataBus.SendQuery(dataBus.ServiceName, "R", "USR=" + _userName + "&PWD=" + _userPassword, "", dataBus.CallbackMethod, false, 1);
        }

        /// <summary>
        /// Sets bValidate only when the response carries no error. Otherwise the false set in
        /// ValidateSettings stands.
        /// </summary>
        private static void processUserInfo(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg == null)
            {
                bValidate = true;
                return;
            }
        }

        /// <summary>
        /// Doubles each single quote so the name stays inside the SQL string literal. Example:
        /// O'Neil becomes O''Neil. Null passes through unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        // Function to check getStaffGUID
        public static bool GetStaffGUID()
        {
            // Any exception in the chain below is shown to the user and turns into a false result.
            try
            {
                // Must run first, because every later step depends on bValidate and on HdxURL
                // being set.
                ValidateSettings();
                if (bValidate)
                {
                    //Validating SERVER VERSION
                    CheckServerVersion();
                    // Validation passed but no matching server product row was found, so the
                    // attempt stops with a version error.
                    if (!_validVersion)
                    {
                        MessageBox.Show("You must connect to MilaNix 2.0.", "Invalid Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // try to fetch the staffGUID.
                    StaffGUID = null;
                    // StaffGUID was cleared just before, so btnSave_Click can tell whether this
                    // query found a unique match.
                    HdxDataBus2 dataBus = new HdxDataBus2();
                    dataBus.ServiceName = "esq.StaffTable";
                    dataBus.CallbackMethod = getStaffId;
                    // The like '%name%' pattern matches any profile_id that contains the user
                    // name. getStaffId accepts the result only if exactly one record comes back.
                    dataBus.SendQuery(dataBus.ServiceName, "R", "where=esq.staff.profile_id like '%" + EscapeSqlLiteral(_userName) + "%'", "", dataBus.CallbackMethod, false, 1);

                    // The return values of these three calls are ignored. The method reports true
                    // once the version check has passed, even if StaffGUID stays null.
                    GetStaffCalendarGUID();

                    // Uses the StaffGUID written by the staff query above, so it must run after
                    // that query.
                    CheckSuperUser();

                    GetSystemDocumentType();
                    return true;
                }
               // Validation failed, for example a bad login or no reachable cloud host.
               return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error :" + ex.Message + "\n Make sure you have entered correct username, password, and IRIS password");
                return false;
            }
        }

        /// <summary>
        /// Leaves StaffGUID null on an error or when zero or several records match, and
        /// btnSave_Click then reports setup failure.
        /// </summary>
        private static void getStaffId(HdxDataBus2 databus)
        {
            if (null != databus.ErrorMsg)
            {
               return;
            }

            Hashtable[] staffRecords = databus.HdxRecordSet;
            if (staffRecords.Length == 1)
            {
                    StaffGUID = (string)staffRecords[0]["esq.staff.guid"];
            }
        }

        // Function to get staff calendar guid
        public static bool GetStaffCalendarGUID()
        {
            try
            {
                // Only runs after a successful ValidateSettings in this process.
                if (bValidate)
                {
                    HdxDataBus2 dataBus = new HdxDataBus2();
                    dataBus.ServiceName = "esq.StaffCalendarTable";
                    dataBus.CallbackMethod = getStaffCalendarId;
                    // The filter is fixed text and does not use the current user's StaffGUID.
                    dataBus.SendQuery(dataBus.ServiceName, "R", "where=esq.staff_calendar.staff_guid=0 and esq.staff_calendar.staff_calendar_type='SYS' and esq.staff_calendar.name='Work'",
                                        "", dataBus.CallbackMethod, false, 1);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error :" + ex.Message + "\n Make sure you have entered correct username, password, and IRIS password");
                return false;
            }
        }

        private static void getStaffCalendarId(HdxDataBus2 databus)
        {
            if (null != databus.ErrorMsg)
            {
                return;
            }
           
            Hashtable[] staffCalendarRecords = databus.HdxRecordSet;
            // Only a single returned record is accepted.
            if (staffCalendarRecords.Length == 1)
            {
                StaffCalendarGUID = ((string)staffCalendarRecords[0]["esq.staff_calendar.guid"]);
            }
        }

        // check SuperUser
        private static void CheckSuperUser()
        {
            try
            {
                // Skipped without validation, in which case IsSuperUser keeps its previous value.
                if (bValidate)
                {
                    /// try to get the isSuperUser flag
                    HdxDataBus2 dataBus = new HdxDataBus2();
				    dataBus.ServiceName = "esq.StaffGrpTable";
                    dataBus.CallbackMethod = checkSuperuser;
				    // Puts StaffGUID straight into the filter as text, then checks membership in
				    // the group named Super User.
				    dataBus.SendQuery( dataBus.ServiceName, "R", "where=esq.staff_grp.staff_guid=" + StaffGUID + 
                        " and esq.staff_grp.group_guid in (select esq.grp.guid from esq.grp where esq.grp.name='Super User') ", 
                        "", dataBus.CallbackMethod, false, 10 );
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error :" + ex.Message + "\n Make sure you you have Internet connection and entered correct username, password, and IRIS password");
            }
        }

        private static void checkSuperuser(HdxDataBus2 databus)
        {
            if (null != databus.ErrorMsg)
            {
               return;
            }
            
            // Any returned row, one or more, means the staff member is in that group.
            if (databus.HdxRecordSet.Length >= 1)
            {
                IsSuperUser = true;
            }
            else
            {
                IsSuperUser = false;
            }
        }

        // Function to get system docs type
        public static bool GetSystemDocumentType()
        {
            try
            {
                // Without validation nothing is fetched and the cached lists stay as they were.
                if (bValidate)
                {
                    // Get the document types from the server and cache them
                    HdxDataBus2 dataBus = new HdxDataBus2();
				    dataBus.ServiceName = "esq.RecordTypeTable";
                    dataBus.CallbackMethod = getSystemDocumentTypeResp;
                    // Only record types linked to the doc table are requested, sorted by name.
                    dataBus.SendQuery(dataBus.ServiceName, "R", "where=esq.record_type.link_table='doc' order by esq.record_type.name", 
                        "", dataBus.CallbackMethod, false, 500);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error :" + ex.Message + "\n Make sure you have you have Internet connection and entered correct username, password, and IRIS password");
                return false;
            }
        }

        private static void getSystemDocumentTypeResp(HdxDataBus2 databus)
        {
            if (null != databus.ErrorMsg)
            {
                return;
            }
            
            Hashtable[] docTypes = databus.HdxRecordSet;
            // Both caches are rebuilt from scratch on each success. SortedList.Add throws on a
            // duplicate or null GUID key.
            _documentTypeList = new System.Collections.SortedList(docTypes.Length);
            _documentTypeNameList = new ArrayList(docTypes.Length);
            for (int i = 0; i < docTypes.Length; i++)
            {
                String docTypeGuid = (string)docTypes[i]["esq.record_type.guid"];
                String docTypeName = (string)docTypes[i]["esq.record_type.name"];
                _documentTypeList.Add(docTypeGuid, docTypeName);
                _documentTypeNameList.Add(docTypeName);
            }

            return;
        }

        // Function to get system docs subtype		
        public static void GetSystemDocumentSubType(String docTypeGuid)
        {
            // Exceptions are shown in a message box rather than passed to the caller.
            try
            {
                // Without validation this returns quietly and leaves the subtype caches unchanged.
                if(bValidate)
                {
                    HdxDataBus2 dataBus = new HdxDataBus2();
                    dataBus.ServiceName = "esq.RecordSubtypeTable";
                    dataBus.CallbackMethod = getSystemDocumentSubTypeResp;
                    // docTypeGuid goes into the filter as is.
                    dataBus.SendQuery(dataBus.ServiceName, "R", "where=esq.record_subtype.record_type_guid=" + docTypeGuid,
                        "", dataBus.CallbackMethod, false, 500);
                }
               
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error :" + ex.Message + "\n Make sure you have you have Internet connection and entered correct username, password, and IRIS password");
                return;
            }
        }

        private static void getSystemDocumentSubTypeResp(HdxDataBus2 databus)
        {
            if (null != databus.ErrorMsg)
            {
                return;
            }
            
            Hashtable[] documentSubTypes = databus.HdxRecordSet;
            // Replaces the previous subtype caches, with the same duplicate-key behaviour as the
            // document type lists.
            _documentSubTypeList = new System.Collections.SortedList(documentSubTypes.Length);
            _documentSubTypeNameList = new ArrayList(documentSubTypes.Length);
            for (int i = 0; i < documentSubTypes.Length; i++)
            {
                String docSubTypeGuid = (string)documentSubTypes[i]["esq.record_subtype.guid"];
                String docSubType = (string)documentSubTypes[i]["esq.record_subtype.name"];
                _documentSubTypeList.Add(docSubTypeGuid, docSubType);
                _documentSubTypeNameList.Add(docSubType);
            }
            return;
        }

        // Function to check Server Version
        public static void CheckServerVersion()
        {
            // Not gated by bValidate itself. Within this class it is only called after validation
            // has succeeded.
            try
            {
                /// try to check the server version
                HdxDataBus2 dataBus = new HdxDataBus2();
                dataBus.ServiceName = "esq.ServerTable";
                dataBus.CallbackMethod = getCheckServerVersionResp;
                // Any product name containing "Practice2." counts. Results are sorted in
                // descending order by product.
                dataBus.SendQuery(dataBus.ServiceName, "R", "where=esq.server.product like '%Practice2.%' order by esq.server.product desc", "", dataBus.CallbackMethod, false, 10);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error :" + ex.Message + "\n Make sure you have you have Internet connection and entered correct username, password, and IRIS password");
            }
        }

        private static void getCheckServerVersionResp(HdxDataBus2 databus)
        {
            if (null != databus.ErrorMsg)
            {
                // Shows the server's error text. It then goes on to evaluate the record set as
                // well.
                MessageBox.Show(databus.ErrorMsg);
            }

            // At least one matching row sets _validVersion. None clears it.
            if(databus.HdxRecordSet.Length >= 1)
            {
                _validVersion = true;
            }
            else
            {
                _validVersion = false;
            }
        }

        /// <summary>
        /// Fills the fields from the app config first, then from the registry for any that came
        /// back empty.
        /// </summary>
        private void HdxAddInConfig_Load(object sender, EventArgs e)
        {
            txtURI.Text = ConfigurationManager.AppSettings["URL"];
            txtDomain.Text = ConfigurationManager.AppSettings["domain"];
            txtUsername.Text = ConfigurationManager.AppSettings["username"];
            txtPassword.Text = Utils.Unprotect(ConfigurationManager.AppSettings["password"]);
            txtIRISPwd.Text = Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]);

            // hide the labels
            lblComplete.Visible = false;

            //Look in registry too
            RegistryUtil regUtil = new RegistryUtil();
            if (string.IsNullOrEmpty(txtURI.Text) || txtURI.Text.Length <= 8)
            {
                txtURI.Text = regUtil.Read("url");
            }
            if (string.IsNullOrEmpty(txtUsername.Text))
            {
                txtUsername.Text = regUtil.Read("username");
            }
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                // Registry passwords are stored protected, in the same way btnSave_Click writes
                // them.
                txtPassword.Text = Utils.Unprotect(regUtil.Read("password"));
            }
            if (string.IsNullOrEmpty(txtDomain.Text))
            {
                txtDomain.Text = regUtil.Read("domain");
            }
            if (string.IsNullOrEmpty(txtIRISPwd.Text))
            {
                txtIRISPwd.Text = Utils.Unprotect(regUtil.Read("iris_password"));
            }

            //update the label : Version number
            Version activeAddinVersion  = Assembly.GetExecutingAssembly().GetName().Version;
            string strActiveAddinVersion = "Version: "+activeAddinVersion .Major.ToString()+"."+activeAddinVersion .Minor.ToString()+"."+activeAddinVersion.Build.ToString()+"."+activeAddinVersion.Revision.ToString();
            this.Text = this.Text +"  " + strActiveAddinVersion;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Tells callers the user abandoned setup. The values already in memory are left as
            // they are.
            SetupCancelled = true;
            Close();
            this.Dispose();
        }

        /// <summary>
        /// Shows the firm fields for a .net URL that does not end in esq or esq/, and hides them
        /// otherwise. A URL holding a frm query still shows them, although btnSave_Click does not
        /// require a firm name in that case.
        /// </summary>
        private void txtURI_TextChanged(object sender, EventArgs e)
        {
            if((txtURI.Text.ToLower().Contains("milanix.net"))
                    && !(txtURI.Text.ToLower().EndsWith("esq"))
                    && !(txtURI.Text.ToLower().EndsWith("esq/")))
            {
                txtDomain.Visible = true;
                lblDomain.Visible = true;
            }    
            else
            {
                txtDomain.Visible = false;
                lblDomain.Visible = false;
            }
        }
    }
}
