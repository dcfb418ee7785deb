/*
 * Sends a form-encoded POST to the URL held in HdxConnectionParams and turns the delimited reply
 * into an array of Hashtables, one per row, keyed by column aliases from the service's XML
 * metadata. SendQuery builds the request and blocks until the reply is read; a data reply goes to
 * DecomposeResponse, which splits the header and the row block. When no metadata for the current
 * service is loaded, the reply stays in _hdxRawData, an "M" query is sent, and DecomposeMetaData
 * loads the XML and runs DecomposeResponse again on the saved reply. Only then are the records
 * built and the callback invoked, on the caller's thread and before SendQuery returns. The session
 * id from each reply is written back to HdxConnectionParams and goes out with the next request.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Xml;
using System.Windows.Forms;
using System.Timers;
using System.Diagnostics;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using System.Web;


namespace AldaVio
{
    /// <summary>
    /// An instance keeps the metadata, raw reply and record set of its calls, and each caller in
    /// this document creates a new instance for every query.
    /// </summary>
    class HdxDataBus2
    {
        /// <summary>
        /// Handlers receive the databus itself and read HdxRecordSet and ErrorMsg from it.
        /// </summary>
        public delegate void ResponseHandler(HdxDataBus2 respDatabus);
		
		// Protocol Constants
		private const string HDIMETH = "POST";
		private const string HDIFRMT = "object";
		private const string HDICTYP = "application/x-www-form-urlencoded";

		/// <summary>
		/// Single control characters separate the parts of a reply: header fields split on HDXCNF,
		/// rows on RECORD and columns on COLUMN, the brace pair frames the row and column blocks,
		/// and MARKUP stands in for '&lt;' inside the data.
		/// </summary>
		private char MARKUP_DELIMETER 	= Convert.ToChar(0x14); //20
		private char HDXCNF_DELIMETER 	= Convert.ToChar(0x15); //21
		private char RECORD_DELIMETER 	= Convert.ToChar(0x16); //22
		private char COLUMN_DELIMETER 	= Convert.ToChar(0x17); //23
		private char LFTBRACE_DELIMETER = Convert.ToChar(0x18); //24
		private char RGTBRACE_DELIMETER = Convert.ToChar(0x19); //25

		/// <summary>
		/// Four characters long, so header parsing starts at index 4, right after this prefix.
		/// </summary>
		private string HDSProlog  = "HDS" + Convert.ToChar(0x18).ToString();

		/// <summary>
		/// The whole request body is sent after this prefix as the value of one form field.
		/// </summary>
		private string MsgPrefix = "r=";

		
		// hdxDatabus members
		string                          _serviceName;					
		/// <summary>
		/// Rows of the last reply, each still holding its column separators until GenerateRecordSet
		/// splits them.
		/// </summary>
		string[]						_hdxData;
		XmlDocument						_hdxMetaData;
		string							_hdxMetaService;	// service whose metadata _hdxMetaData holds
		/// <summary>
		/// Kept so that DecomposeMetaData can parse this data reply again once the metadata has
		/// arrived.
		/// </summary>
		string							_hdxRawData;
		Hashtable[]                     _hdxRecordSet;

		bool 							_hdxDebug;

		// Response Callback
        HdxDataBus2.ResponseHandler 	_hdxCallback;

		// Error message
		string 							_errorMsg;

		public Hashtable[] HdxRecordSet
		{
			// Whenever the callback runs, this holds at least one row, because the callback is
			// reached only after a non-empty row block was split.
			get{return _hdxRecordSet;}
		}
		
		public string ServiceName
		{
			set{_serviceName = value;}
			get{return _serviceName;}
		}

		public string ErrorMsg
		{
			// Null when the reply's ACCESS and SVCMSG fields are both empty; if both are set,
			// ACCESS is the one kept.
			get{return _errorMsg;}
		}	

		public HdxDataBus2.ResponseHandler CallbackMethod
		{
			set{_hdxCallback = value;}
			get{return _hdxCallback;}
		}

		public HdxDataBus2()
        {
		}

        /// <summary>
        /// Blocks until the reply is read and parsed, so a callback that is reached has already run
        /// when this returns; network and parse exceptions propagate to the caller.
        /// </summary>
        public void SendQuery(
            string srvcName,
            string fnc,
            string qry,
			string guidColumn,
            HdxDataBus2.ResponseHandler callback,
			bool debug,
			int limit
           )
		{
			PrivateSendQuery(srvcName, fnc, qry, guidColumn, callback, debug, limit);
		}

        private void PrivateSendQuery(
            string srvcName,
            string fnc,
            string qry,
			string guidColumn,
            HdxDataBus2.ResponseHandler callback,
			bool debug,
			int limit
           )
        {
			// The limit is sent only for "R" queries, and zero or a negative value is sent as
			// HDXLIMIT=5.
			if(limit <= 0)
				limit = 5; // default limit

			//needed to check the error condition
			_serviceName = srvcName;
			// GetMeta reuses this stored callback, so the follow-up metadata query reports to the
			// same handler.
			_hdxCallback = callback;

			// Create Request Message
			string identField    = "HDXCALLER=" + HdxConnectionParams.HDXOWN;
		 	string profileField  = "HDXUID="+HdxConnectionParams.HdxProfileId;
		 	string iidField      = "HDXIID="+HdxConnectionParams.HdxIIDValue;
		 	string mobileField   = "HDXMOB="+HdxConnectionParams.HdxMobileId;		
			string sessionField  = "HDXLID="+ HdxConnectionParams.HdxSessionId;	// For Session handling
			string debugField    = "HDXDEBUG="+ (debug? "HDX": "");					//debug messages
			string serviceField  = "HDXSVC="+srvcName;
			string functionField = "HDXFNC="+fnc;
			// A null guid column leaves an empty segment, so the body then holds two ampersands in
			// a row.
			string guidField = guidColumn!=null ? "HDXGUIDCOLUMN="+guidColumn : "";
			// The query is encoded as a single value, so its own '=' and '&' become %3d and %26
			// and do not split into extra fields: "contact_guid=X" is sent as "contact_guid%3dX".
			string queryField    = HttpUtility.UrlEncode (qry);
			// ToUpper gives "r" a limit as well, whereas the metadata check below compares with
			// "M" case-sensitively.
			if(fnc.ToUpper() == "R")
				queryField = queryField + "&HDXLIMIT=" + limit.ToString();



			string REQUEST	     = profileField + "&"
				+ iidField         + "&" 
				+ mobileField      + "&"
				+ sessionField     + "&"
				+ debugField       + "&"
				+ serviceField     + "&"
				+ functionField    + "&"
				+ identField       + "&"
				+ guidField        + "&"
				+ "HDXNOCACHE=Y"   + "&"
				+ "HDXENDROW=max"  + "&"
				+ queryField;

            var hdxQuery = MsgPrefix + REQUEST;
			
			//Prepare HttpWebRequest
			byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(hdxQuery);
			System.Net.HttpWebRequest req = WebRequest.Create(HdxConnectionParams.HdxURL) as HttpWebRequest;
			// The UTF-8 byte count is used because it differs from the string length once the body
			// holds non-ASCII characters.
			req.ContentLength =  requestBytes.Length;
			req.Method 		  = HDIMETH;
			req.ContentType   = HDICTYP;
			req.KeepAlive     = true;

			//Write Request data
			using(Stream reqstr = req.GetRequestStream())
			{
				reqstr.Write(requestBytes, 0, requestBytes.Length);
			}

			//Read Response data
			using(HttpWebResponse hdxresp = req.GetResponse() as HttpWebResponse)
			{
				StreamReader sr = new StreamReader(hdxresp.GetResponseStream());
                var respstring = sr.ReadToEnd();

				// Without a callback the reply is read but not parsed, so the record set, metadata
				// and session id keep their earlier values.
				if(callback == null)
					return;
				
				if(fnc == "M")
				{
					DecomposeMetaData(DecompileRSP(respstring));
				}
				else
				{
					DecomposeResponse(DecompileRSP(respstring));
				}
			}//end using
		}


		/// <summary>
		/// Rearranges characters: "ABCDEFGH" becomes "EFGHABCD" and then "GHABEFCD"; input shorter
		/// than six characters makes Substring throw ArgumentOutOfRangeException.
		/// </summary>
		string generateKey(string src)
		{
			string hdxKey = src.Substring(4) + src.Substring(0, 4);
			hdxKey = hdxKey.Substring(2, 4) + hdxKey.Substring(0, 2) + hdxKey.Substring(6);
			return hdxKey;
		}
		/// <summary>
		/// Decodes Base64 into bytes and reads those bytes as UTF-8; any failure is rethrown as a
		/// plain Exception whose message is the original one appended to the method name.
		/// </summary>
		string base64Decode(string data)
		{
			try
			{
				System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
				System.Text.Decoder utf8Decode = encoder.GetDecoder();
				byte[] todecode_byte = Convert.FromBase64String(data);
				int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
				char[] decoded_char = new char[charCount];
				utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
				string result = new String(decoded_char);
				return result;
			}
			catch(Exception e)
			{
				throw new Exception("Error in base64Decode" + e.Message);
			}
		}


		/// <summary>
		/// Returns the text unchanged, so both parsers get the reply exactly as it was read.
		/// </summary>
		string DecompileRSP(string rsp)
		{
			return rsp;
		}

		//Process HDX Response
		void DecomposeResponse(String respString)
		{
			// An empty reply ends processing before _hdxRawData is replaced or the callback runs.
			if( String.IsNullOrEmpty(respString) )
				return;

			_hdxRawData = respString;

			int 	pos1, pos2;
			String 	header;
			String  dataFormat;
			String  datatype;
			String 	compressType;
			String 	encryptType;
			String  accessStatus;
			String 	hdxpid;
			String 	iid;
			String 	sessionId;
			String 	execTime;
			String 	svcMsg;
			String 	classification;
			String  qrycached;
			String  data;
            		
			// Parse HDX Response
			pos1 = HDSProlog.Length;
			// The header runs from the end of the prolog to the last right-brace delimiter; if no
			// such delimiter is present, LastIndexOf gives -1 and Substring throws.
			pos2 = respString.LastIndexOf(RGTBRACE_DELIMETER);

			header = respString.Substring(pos1, pos2-pos1);
			// At least 15 fields are required, or the indexing below throws
			// IndexOutOfRangeException.
			String[] headItems = header.Split(HDXCNF_DELIMETER);
			
			dataFormat    = headItems[0];      // DATAFMT
			datatype      = headItems[1];      // DATATYPE
			compressType  = headItems[2];      // COMPRESS
			encryptType   = headItems[3];      // CRYPTO
			accessStatus  = headItems[4];      // ACCESS
			hdxpid        = headItems[5];      // HDXPID
			iid           = headItems[6];      // IID
			sessionId     = headItems[7];      // HDXLID
			svcMsg        = headItems[8];      // SVCMSG
			classification= headItems[9];      // CLASSIF
			qrycached     = headItems[10];     // QCACHED
			execTime      = headItems[11];     // EXEC_TIME
			_             = headItems[12];     // Ignore Empty Field
			data          = headItems[13];		// DATA
			_             = headItems[14];		// Ignore Checksum Field

			// This is static shared state, so the next request from any instance sends this id as
			// HDXLID.
			HdxConnectionParams.HdxSessionId = sessionId;

			//check and set private fields
			_errorMsg = null;
			// A set _errorMsg does not stop the records from being built or the callback from
			// running.
			if(accessStatus != null && accessStatus.Length > 0)
				_errorMsg = accessStatus;
			else if(svcMsg != null && svcMsg.Length > 0)
				_errorMsg = svcMsg;

			//if debug is ON, build the debug message
			if(_hdxDebug)
			{
				String dbgmsg= "\nDATABUS::"
					+ "----- executed in " + execTime + "ms"
	                + " RAWRSP::\n"
                    +"  RAWRSP:RAW\n"    + respString    + " RAWRSP::END\n"		//Outer RawResponse message
                    +"  DATAFMT: "       + dataFormat    + "\n"
                    +"  DATATYPE: "      + datatype      + "\n"
                    +"  COMPRESS: "      + compressType  + "\n"
                    +"  CRYPTO: "        + encryptType   + "\n"
                    +"  ACCESS: "        + accessStatus  + "\n"
                    +"  HDXPID: "        + hdxpid        + "\n"
                    +"  IID: "           + iid           + "\n"
                    +"  SVCMSG: "        + svcMsg        + "\n"
                    +"  CLASSIF: "       + classification+ "\n"
                    +"  QCACHED: "       + qrycached     + "\n"
					+"   DATA:\n         "+ data   + "   DATA::END"		//data + checksum not included
                    +"DATABUS::END\n";
			}

			//restore markup in raw data
			data = data.Replace(MARKUP_DELIMETER, '<');

			if(data == null) return;

			//verify license		
			if(encryptType != null && encryptType.Length == 0)
			{
				Convert.ToDouble(encryptType);
				MessageBox.Show("!!License Expired");
				return;
			}

			// With L and R for the braces, S for the record separator and data "LLxSyR,LcolsRR":
			// rowsEnd is 5, columns is "cols" (from index 8 up to the last two characters) and
			// rows is "xSy" (after the first LL, up to index 5), which splits into "x" and "y".
			int rowsEnd = data.LastIndexOf(RGTBRACE_DELIMETER.ToString()+","+LFTBRACE_DELIMETER.ToString());
			pos2 = rowsEnd + 3;
			String columns = "";
			pos1 = data.Length - 2;
			columns = data.Substring(pos2, pos1-pos2);

			pos2 = data.IndexOf(LFTBRACE_DELIMETER.ToString()+LFTBRACE_DELIMETER.ToString())+2;
			String rows="";

			pos1 = rowsEnd;
			rows = data.Substring(pos2, pos1-pos2);
			// An empty row block returns before the callback, so callers get no call for zero
			// rows.
			if(rows.Length == 0)
				return;

			_hdxData = rows.Split(RECORD_DELIMETER);

			// The first data response of a service arrives before its metadata is loaded. It
			// triggers an "M" query, whose handler parses the saved raw data again and then builds
			// the records.
			if(_hdxMetaData == null || _hdxMetaService != _serviceName)
			{
				GetMeta();
				return;
			}
			
			// Reached only when the metadata belongs to the current service, so column positions
			// match the metadata's child elements.
			GenerateRecordSet(_hdxData);

			//finally call callback
			_hdxCallback(this);

		}
				
		//Query for MetaData
		void GetMeta()
		{			
			// Runs synchronously with the saved callback; because fnc is "M", the reply goes to
			// DecomposeMetaData, which leads back into DecomposeResponse.
			SendQuery(_serviceName, "M", "", "", _hdxCallback, false, 0);
		}
		
		//Build MetaData Dom
		void DecomposeMetaData(String rsltString)
		{
			int pos1, pos2;

			pos1 = rsltString.IndexOf("<HSDL>");
			// The +7 keeps the closing </HSDL> tag in the substring; without <HSDL>, IndexOf gives
			// -1 and Substring throws.
			pos2 = rsltString.LastIndexOf("</HSDL>") + 7;
			String metastr = rsltString.Substring(pos1, pos2-pos1);
			_hdxMetaData = new XmlDocument();
			_hdxMetaData.LoadXml(metastr);
			// Recording the service here lets the replayed parse pass the metadata check instead
			// of querying again.
			_hdxMetaService = _serviceName;

			// Replays the data reply saved earlier, not this metadata reply, because this method
			// does not assign _hdxRawData.
			DecomposeResponse(this._hdxRawData);
			
		}

		//Build Hashtable from MetaData and DataSet
		void GenerateRecordSet(String[] dataSet)
		{
			int ncols = 0;
			int nrows = (dataSet==null?0:dataSet.Length);

			if( nrows>0 )
			{
				_hdxRecordSet = new Hashtable[nrows];
				for(int i=0; i<nrows; i++)
				{
					Hashtable newRow = new Hashtable();
					// Braces are removed from the whole record before the split, so "LaCbR", with
					// C as the column separator, yields "a" and "b".
					String[] newColumns = dataSet[i].Replace(LFTBRACE_DELIMETER.ToString(), "").Replace(RGTBRACE_DELIMETER.ToString(), "").Split(COLUMN_DELIMETER);
					ncols = newColumns.Length;
					for(int j=0; j<ncols; j++)
					{
						// Column j takes its name from the j-th child of the first Response
						// element; the node is null for columns beyond the child count, and those
						// columns are dropped.
						if(_hdxMetaData.GetElementsByTagName("Response")[0].ChildNodes[j]!= null)
						{
							string alias=_hdxMetaData.GetElementsByTagName("Response")[0].ChildNodes[j].Attributes[0].Value;
							_ = _hdxMetaData.GetElementsByTagName("Response")[0].ChildNodes[j].Attributes[1].Value;

							// Aliases starting with "?" are skipped, and when an alias repeats,
							// the first column keeps it.
							if(alias.IndexOf("?")!=0 && !newRow.ContainsKey(alias))	//skip any ?? fields
							{
								newRow.Add(alias, newColumns[j]);
							}
						}
					}
					_hdxRecordSet[i] = newRow;
				}
			}
		}		

	}
}
