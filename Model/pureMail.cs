/*
 * Holds one mail account setting and can fill itself from the oaMailSet table through SetMail.
 * Each instance creates its own DataAccess; SetMail looks up the row marked default for a numeric
 * user id and copies its columns into the fields by position, after which the properties expose
 * them. When the id does not parse or no row matches, every field keeps the value it had before
 * the call.
 */
using System;
using System.Data;
using ZenviVia.Data;

namespace ZenviVia.Model
{
    public class pureMail
    {
        public pureMail()
        {

        }
        /// <summary>
        /// Created once per pureMail when the object is constructed, and used only by SetMail.
        /// </summary>
        DataAccess data = new DataAccess();
        private string id;
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        private string isdefault;
        public string Isdefault
        {
            get
            {
                return isdefault;
            }
            set
            {
                isdefault = value;
            }
        }
        private string userid;
        public string Userid
        {
            get
            {
                return userid;
            }
            set
            {
                userid = value;
            }
        }
        private string email;
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }
        private string pass;
        public string Pass
        {
            get
            {
                return pass;
            }
            set
            {
                pass = value;
            }
        }
        private string smtp;
        public string Smtp
        {
            get
            {
                return smtp;
            }
            set
            {
                smtp = value;
            }
        }
        private string pop;
        public string Pop
        {
            get
            {
                return pop;
            }
            set
            {
                pop = value;
            }
        }
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public void SetMail(string uid)
        {
            int numericUid;
            // The id is trimmed and parsed as an integer; a null id becomes a null string, which
            // TryParse rejects, so null, empty or non-numeric input returns without touching any
            // field. Only the parsed number, not the raw text, is joined into the condition: " 42
            // " gives "IsDefault=1 AND UserId=42".
            if (!int.TryParse(uid == null ? null : uid.Trim(), out numericUid))
            {
                return;
            }
            DataSet ds = data.GetDataSet(" * ", "oaMailSet", "  IsDefault=1 AND UserId=" + numericUid);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first matching row is used, and columns are read by index with index 1
                // skipped, so the table's column order must stay as these indexes expect. Pass and
                // Isdefault are copied without trimming, and userid keeps the caller's original
                // string, so " 42 " is stored as " 42 ", not "42".
                DataRow row = ds.Tables[0].Rows[0];
                id = row[0].ToString().Trim();
                userid = uid;
                email = row[2].ToString().Trim();
                pass = row[3].ToString();
                smtp = row[4].ToString().Trim();
                pop = row[5].ToString().Trim();
                isdefault = row[6].ToString();
                name = row[7].ToString().Trim();
            }

        }
    }
}
