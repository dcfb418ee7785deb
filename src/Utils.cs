using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace AldaVio
{
    static class Utils
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        // Milliseconds since 1970-01-01 UTC
        public static long GetTimeInMilseconds(DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - Epoch).TotalMilliseconds;
        }

        // The reverse of GetTimeInMilseconds, as local time
        public static DateTime GetLocalDateTimeFromMilSeconds(long milliseconds)
        {
            return Epoch.AddMilliseconds(milliseconds).ToLocalTime();
        }

        /// <summary>
        /// A workbook downloaded from the server bears its stored name, whose second "~" field is
        /// the file's own name: "HDX~Brief.xlsx~1700000000000~...~.xlsx" gives "Brief.xlsx". A
        /// name without "~" comes back unchanged.
        /// </summary>
        public static string ParseFilename(string filename)
        {
            string[] fields = filename.Split('~');
            return fields.Length > 1 ? fields[1] : filename;
        }

        // Passwords are saved encrypted for the current user (DPAPI), in Base64
        public static string Protect(string password)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
        }

        // The reverse of Protect; a value saved before passwords were encrypted comes back as it is
        public static string Unprotect(string saved)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(saved), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return saved;
            }
        }

        // Files filed from e-mail are stored under names that begin with "EML~"
        public static bool IsEmailAttachment(string hdxFilename)
        {
            return hdxFilename != null && hdxFilename.StartsWith("EML~");
        }

        /// <summary>
        /// Fills ThisAddIn.MatterList with the matters that match the keyword, or the first
        /// matters for null. The keyword travels as a named value, never inside a where clause.
        /// </summary>
        public static void GetMatterList(string keyword)
        {
            ThisAddIn.MatterList = new Hashtable();
            try
            {
                HdxDataBus2 dataBus = new HdxDataBus2();
                dataBus.ServiceName = "esq.MatterTable";
                dataBus.CallbackMethod = getMatterListResp;
                dataBus.SendQuery(dataBus.ServiceName, "R", keyword == null ? "" : "keyword=" + keyword,
                    "", dataBus.CallbackMethod, false, 500);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error :" + ex.Message);
            }
        }

        private static void getMatterListResp(HdxDataBus2 databus)
        {
            if (null != databus.ErrorMsg)
            {
                return;
            }

            foreach (Hashtable matter in databus.HdxRecordSet)
            {
                ThisAddIn.MatterList[(string)matter["esq.matter.name"]] = (string)matter["esq.matter.guid"];
            }
        }
    }
}
