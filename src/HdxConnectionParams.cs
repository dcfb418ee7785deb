using System;

namespace AldaVio
{
    class HdxConnectionParams
    {
        public static readonly string HDXOWN = "HDX_REST_API";

        /// <summary>
        /// Defines a S/R root object
        /// </summary>
        const string HDIROOT = "SRB";

        /// <summary>
        /// computed from site and time
        /// </summary>
        static string _hdxIIDValue = null;

        /// <summary>
        /// Default to Excel SiteID.
        /// </summary>
        static string _hdxSiteID = "527407651";

        /// <summary>
        /// Mobile SiteID
        /// </summary>
        static string _hdxMobileId = "702547156";

        /// <summary>
        /// profile id - user name
        /// </summary>
        static string _hdxProfileId = null;

        /// <summary>
        /// session id
        /// </summary>
        static string _hdxSessionId = "";

        /// <summary>
        /// url for esq server
        /// </summary>
        static string _hdxURL = null;

        /// <summary>
        /// SiteID
        /// </summary>
        public static string HdxSiteID
        {
            set 
            { 
                _hdxSiteID = value;
                // The IID is the site ID followed by the milliseconds since the epoch. For
                // example, site "S" at 1000 ms gives "S1000".
                _hdxIIDValue = _hdxSiteID + GetCurrentDateTimeInMilSeconds();
            }
            get { return _hdxSiteID;}
        }

        /// <summary>
        /// Mobile Id
        /// </summary>
        public static string HdxMobileId
        {
            set
            {
                _hdxMobileId = value;
                // One timestamp is appended on each set, because the new value replaces the old
                // one first.
                _hdxMobileId += GetCurrentDateTimeInMilSeconds();
            }
            get { return _hdxMobileId; }
        }

        /// <summary>
        /// IIDValue
        /// </summary>
        public static string HdxIIDValue
        {
            get { return _hdxIIDValue; }
        }

        /// <summary>
        /// profile ( user name)
        /// </summary>
        public static string HdxProfileId
        {
            set { _hdxProfileId = value; }
            get { return _hdxProfileId;  }
        }

        /// <summary>
        /// session id
        /// </summary>
        public static string HdxSessionId
        {
            set { _hdxSessionId = value; }
            get { return _hdxSessionId; }
        }

        /// <summary>
        /// url for esq server
        /// </summary>
        public static string HdxURL
        {
            set 
            {
                // Everything from the last "/esq" onward becomes "/SRB", so ".../firm/esq" becomes
                // ".../firm/SRB". A value without "/esq" makes Substring throw.
                int nPos = value.LastIndexOf("/esq");
                _hdxURL = value.Substring(0, nPos) + "/" + HDIROOT;
            }
            get { return _hdxURL; }
        }

        private static Int64 GetCurrentDateTimeInMilSeconds()
        {
            // The epoch is taken in local time, so the count depends on the machine's time zone.
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);
            return (Int64)(DateTime.Now.Subtract(dt)).TotalMilliseconds;
        }
    }
}
