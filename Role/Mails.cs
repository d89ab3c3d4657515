/*
 * Fetches messages from a POP3 mailbox into the oaMailbox store through the MailInput stored
 * procedure, and can also delete messages on the server. Each public method builds a new POP3
 * client in the shared objPOP3 field, then runs Connect, login, QueryServer and a walk over
 * 1-based message indexes, calling Close before it leaves its try or catch. For each message,
 * processAttachment recurses through the attachment tree and passes file attachments to
 * processAttSave, which writes them to disk and records them. isDBin is checked before every
 * insert so that a message already stored is skipped. ConvertFromQPString and HexToDec decode
 * quoted-printable text and stand apart from the mailbox flow.
 */
using System;
using System.Text;
using System.Data;
using Email.POP3;

namespace ZenviVia.Role
{
    public class Mails
    {
        /// <summary>
        /// Each public method replaces this field with a new connection, so one instance must not
        /// run two of these methods at the same time.
        /// </summary>
        POP3 objPOP3;


        //登陆，不删下载，最大count封邮件（为开始下载第count封）
        public bool Login(string serveraddress, string username, string password,int userid, int count)
        {
            // A failed Connect only sets the status text s; the method still goes on into the try
            // block.
            objPOP3 = new POP3(serveraddress, username, password);

            String s = "";
            if (objPOP3.Connect())
                s = "Connected";
            else s = "Can't connect";

            
            try
            {
                // APOP SecureLogin is used when the server reports support for it, and plain Login
                // is used otherwise; a failed login is only noted in s and does not stop the run.
                if (objPOP3.IsAPOPSupported)
                {
                    if (objPOP3.SecureLogin())
                        s += "Secure Logged in";
                    else s += "Can't login";
                }
                else
                    if (objPOP3.Login())
                        s += "Logged in";
                    else s += "Can't login";

                // Every method here reads TotalMailCount only after QueryServer has run.
                objPOP3.QueryServer();

                s += "Emails count: " + objPOP3.TotalMailCount + "<br/>";
                
                // A count of 0, or one above the mailbox size, means take every message.
                if (count == 0 || count > objPOP3.TotalMailCount)
                {
                    count = objPOP3.TotalMailCount;
                }

                ZenviVia.Data.DataAccess da = new ZenviVia.Data.DataAccess();

                // Takes the last count indexes. With 10 messages and count 3, i runs from 8 to 10;
                // with count 0 it runs from 1 to 10.
                for (int i = objPOP3.TotalMailCount - count + 1; i <= objPOP3.TotalMailCount;i++)
                {
                    // This server ID is stored as @MessageID and is also part of the duplicate
                    // check in isDBin.
                    string MessageID = objPOP3.GetID(i);
                    EmailMessage objEmail = objPOP3.GetMessage(i, false);

                    string att = "";
                    string subj = "";
                    String body = "";
                    
                    //2012-5-28 基础邮件保存及附件处理
                    if (objEmail.IsAnyAttachments)
                    {
                        for (int j = 0; j < objEmail.Attachments.Count; j++)
                        {
                            // att collects the comma-terminated IDs returned for saved file
                            // attachments, for example "12,15,". An entry of "0," means
                            // AddNewAddon failed.
                            att += processAttachment((Attachment)objEmail.Attachments[j], 1, userid);
                        }
                    }

                    //邮件主题
                    subj = objEmail.Subject.Replace("'", "");
                    //邮件正文内容
                    body = objEmail.GetBody();

                    //将邮件日期装换成sql时间格式           
                    System.Globalization.DateTimeFormatInfo dtInfo = new System.Globalization.CultureInfo("en-us", false).DateTimeFormat;
                    // The Date header string is parsed by ToGMT and rewritten in a fixed en-us
                    // "yyyy-MM-dd HH:mm:ss" form. The same string feeds both the duplicate lookup
                    // and @Date, so the two always agree.
                    string strMailDate = objEmail.Date;

                    strMailDate = ToGMT(strMailDate).ToString("yyyy-MM-dd HH:mm:ss", dtInfo);


                    // Duplicate key: the formatted date, the quote-stripped subject, the server
                    // message ID and the user.
                    if (!isDBin(strMailDate,subj, MessageID, userid))
                    {
                        // The sender has its double quotes turned into spaces, and the subject
                        // already had its single quotes removed above. @Date is a DateTime
                        // parameter that is given the formatted string.
                        System.Data.SqlClient.SqlParameter[] parm ={
                            da.MakeInParam("@From", SqlDbType.NVarChar, 255, objEmail.From.Replace('"',' ')),
                            da.MakeInParam ("@To",SqlDbType.NVarChar,255,objEmail.To),
                            da.MakeInParam ("@Cc",SqlDbType.NVarChar,255,objEmail.Cc),
                            da.MakeInParam ("@Subject",SqlDbType.NVarChar ,255,subj),
                            da.MakeInParam ("@Date",SqlDbType.DateTime,0,strMailDate),
                            da.MakeInParam ("@ContentType",SqlDbType.NVarChar,255,objEmail.ContentType),
                            da.MakeInParam ("@MessageID",SqlDbType.NVarChar,255,MessageID ),
                            da.MakeInParam ("@Size",SqlDbType.NVarChar,255,objEmail.Size),
                            da.MakeInParam ("@Body",SqlDbType.NText,0, body),
                            da.MakeInParam ("@ATT",SqlDbType.NVarChar,255, att),
                            da.MakeInParam ("@UserID",SqlDbType.Int,0, userid),
                        };

                        // Runs only for messages not yet stored, so running Login again over the
                        // same mailbox inserts no duplicates.
                        da.RunProc("MailInput", parm);

                    }
                }

                // Success means every selected message was handled. Messages are never deleted
                // here.
                objPOP3.Close();
                return true;

            }
            catch (Exception e2)
            {
                // Any exception ends the walk and returns false. Rows inserted before the failure
                // stay in the database.
                s += e2.Message + "<br/>";
                objPOP3.Close();
                return false;
            }
        }

        /// <summary>
        /// Cuts the text at the first '(' so a trailing parenthesised comment such as "(CST)" does
        /// not break Convert.ToDateTime. Parsing uses the current culture.
        /// </summary>
        private DateTime ToGMT(string time)
        {
            if (time.IndexOf('(') > -1)
                return Convert.ToDateTime(time.Split('(')[0]);
            else
                return Convert.ToDateTime(time);
        }

        //判断邮件是否存储过
        bool isDBin(string date,string subj,string uidl, int userid)
        {
            ZenviVia.Data.DataAccess da = new ZenviVia.Data.DataAccess();
            // Counts matching rows. Each text argument has single quotes doubled, and a null
            // argument becomes an empty string.
            System.Data.SqlClient.SqlDataReader m_dr = da.GetSqlDataReader("SELECT   count(*)  from oaMailbox WHERE  MailDate='" + (date ?? "").Replace("'", "''") + "' and Subject='" + (subj ?? "").Replace("'", "''")
                + "' and  (UserID = " + userid + " )   and messageid='" + (uidl ?? "").Replace("'", "''") + "' ");

            // Returns true only when the count is above zero. The reader and connection are closed
            // on every branch.
            if (m_dr.Read())
            {
                if (Convert.ToInt32(m_dr[0]) > 0)
                {
                    m_dr.Close();
                    da.Close();
                    return true;
                }
                else
                {
                    m_dr.Close();
                    da.Close();
                    return false;
                }
            }
            else
            {
                m_dr.Close();
                da.Close();
                return false;
            }
        }

        //登陆(改成读取数据表并赋值，但没赋主键之类)
        public DataTable LoginReData(string serveraddress, string username, string password,int userid)
        {
            // Reads every message (there is no count limit), always with plain Login, and returns
            // them as a DataTable while also inserting new ones through MailInput.
            objPOP3 = new POP3(serveraddress, username, password);

            String s = "";
            String att = "";
            String subj = "";
            String body;
            DataTable dt = new DataTable();
            if (objPOP3.Connect())
                s = "Connected";
            else s = "Can't connect";

            try
            {
                if (objPOP3.Login())
                    s += "Logged in";
                else s += "Can't login";

                objPOP3.QueryServer();

                s += "Emails count: " + objPOP3.TotalMailCount + "<br/>";
                // ID holds the 1-based message index and is made the primary key below. Since each
                // index is added once, no key clash can occur.
                DataColumn dc = dt.Columns.Add("ID", typeof(int));
                dt.Columns.Add("FROM", typeof(string));
                dt.Columns.Add("TO", typeof(string));
                dt.Columns.Add("CC", typeof(string));
                dt.Columns.Add("SUBJECT", typeof(string));
                dt.Columns.Add("DATE", typeof(string));
                dt.Columns.Add("CONTENT-TYPE", typeof(string));
                dt.Columns.Add("CHARSET", typeof(string));
                dt.Columns.Add("MESSAGE-ID", typeof(string));
                dt.Columns.Add("SIZE", typeof(string));
                dt.Columns.Add("Body", typeof(string));
                dt.Columns.Add("local", typeof(string));
                dt.Columns.Add("ATT", typeof(string));

                // Columns are created inside the try, so an exception before this point returns a
                // table with no columns.
                dt.PrimaryKey = new DataColumn[] { dc };

                for (int i = 1; i <= objPOP3.TotalMailCount; i++)
                {
                    EmailMessage objEmail = objPOP3.GetMessage(i, false);

                    att = "";
                    if (objEmail.IsAnyAttachments)
                    {
                        for (int j = 0; j < objEmail.Attachments.Count; j++)
                        {
                            att += processAttachment((Attachment)objEmail.Attachments[j], 1, userid);
                        }
                    }

                    subj = objEmail.Subject;
                    body = objEmail.GetBody();

                    // The "local" column only holds a path string built from the index. No file is
                    // written by this method.
                    dt.Rows.Add(i, objEmail.From.Replace('"',' '),
                        objEmail.To,
                        objEmail.Cc,
                        subj,
                        objEmail.Date,
                        objEmail.ContentType,
                        objEmail.Charset,
                        objEmail.GetCustomHeader("Message-ID"),
                        objEmail.Size,
                        body,
                        "d:\\pop3\\m_"+i.ToString()+".eml",
                        att);

                    
                    //将邮件对应的相关信息记录到邮箱表中               


                    ZenviVia.Data.DataAccess da = new ZenviVia.Data.DataAccess();
                    // Unlike Login, @Date here is a text parameter taking ToGMT(...).ToString() in
                    // the current culture format, and @MessageID comes from the Message-ID header
                    // rather than GetID.
                    System.Data.SqlClient.SqlParameter[] parm ={
                        da.MakeInParam("@From", SqlDbType.NVarChar, 255, objEmail.From.Replace('"',' ')),
                        da.MakeInParam ("@To",SqlDbType.NVarChar,255,objEmail.To),
                        da.MakeInParam ("@Cc",SqlDbType.NVarChar,255,objEmail.Cc),
                        da.MakeInParam ("@Subject",SqlDbType.NVarChar ,255,subj),
                        da.MakeInParam ("@Date",SqlDbType.NVarChar,255,ToGMT(objEmail.Date).ToString()),
                        da.MakeInParam ("@ContentType",SqlDbType.NVarChar,255,objEmail.ContentType),
                        da.MakeInParam ("@MessageID",SqlDbType.NVarChar,255,objEmail.GetCustomHeader("Message-ID") ),
                        da.MakeInParam ("@Size",SqlDbType.NVarChar,255,objEmail.Size),
                        da.MakeInParam ("@Body",SqlDbType.NText,16, body),
                        da.MakeInParam ("@ATT",SqlDbType.NVarChar,255, att),
                        da.MakeInParam ("@UserID",SqlDbType.Int,4, userid),
                    };

                    // The duplicate check uses the fixed "yyyy-MM-dd HH:mm:ss" form of the date
                    // together with the header Message-ID.
                    if (!isDBin(ToGMT(objEmail.Date).ToString("yyyy-MM-dd HH:mm:ss"), subj, objEmail.GetCustomHeader("Message-ID"), userid))
                        da.RunProc("MailInput", parm);

                    
                }

                objPOP3.Close();
            }
            catch (Exception e2)
            {
                s += e2.Message + "<br/>";
                objPOP3.Close();
            }
            // After an exception the table still holds the rows added before it.
            return dt;
        }


        //添加了附件读取方法2012-5-28 5-3-2012
        static string processAttachment(Attachment att, int nesting, int userid)
        {
            string s = "";
            string result = "";

            // Prefixes nesting*2 marker lines; nesting doubles at each level, giving 1, 2, 4 and
            // so on.
            for (int i = 0; i < nesting * 2; i++)
            {
                s += "-<br/>";
            }

            s += "ATT: <br/>";

            s += "ContentTransferEncoding: " + att.ContentTransferEncoding + "<br/>";
            s += "ContentType: " + att.ContentType + "<br/>";
            s += "EstimatedSize: " + att.EstimatedSize + "<br/>";
            s += "FileName: " + att.FileName + "<br/>";
            s += processBody("HtmlBody", att.HtmlBody);
            s += processBody("TextBody", att.TextBody);
            s += "IsAnyAttachments: " + att.IsAnyAttachments + "<br/>";
            s += "IsFileAttachment: " + att.IsFileAttachment + "<br/>";

            // Nested attachments are handled recursively with the nesting value doubled, and their
            // returned IDs are joined in order.
            if (att.IsAnyAttachments)
            {
                for (int i = 0; i < att.Attachments.Count; i++)
                {
                    result += processAttachment((Attachment)att.Attachments[i], nesting * 2, userid);
                }
            }

            // For a file attachment the result becomes only its own saved ID plus a comma,
            // replacing the text gathered from nested parts.
            if (att.IsFileAttachment)
            {
                result = processAttSave(att, userid) + ",";
            }

            for (int i = 0; i < nesting * 2; i++)
            {
                s += "-";
            }
            return result;
        }

        //附件保存
        static string processAttSave(Attachment att, int userid)
        {
            // Saves the attachment under SystemConfig.EmailPath in a year/month/day folder,
            // records it as an Addon row and returns the new row ID, or "0" when AddNewAddon
            // fails.
            Addon addon = new Addon();
            int OutFileID;
            DateTime dt = DateTime.Now;
            // Month and day are not zero-padded; month 5 gives "5", not "05". The folder is
            // created on first use.
            string strPath = SystemConfig.EmailPath + dt.Year + "/" + dt.Month + "/" + dt.Day + "/";
            if (!System.IO.Directory.Exists(strPath)) System.IO.Directory.CreateDirectory(strPath);

            // The extension is stored in lower case, including its dot.
            string fileExt = System.IO.Path.GetExtension(att.FileName).ToLower();

            // The file on disk is named with a 14-digit timestamp, an underscore and the original
            // name. FileName below uses the same prefix but drops the extension.
            att.Save(strPath  + dt.ToString("yyyyMMddHHmmss") + "_" + System.IO.Path.GetFileName(att.FileName));

            addon.Userid = userid;

            addon.FileName =  dt.ToString("yyyyMMddHHmmss") + "_" + System.IO.Path.GetFileNameWithoutExtension(att.FileName);
            addon.FilePath = strPath;
            addon.FileExt = fileExt;
            addon.FileSize = 0;
            addon.FileReadme = "";
            addon.IsPhoto = 0;
            // AddTime is the current-culture string form of the same moment used in the path.
            addon.AddTime = Convert.ToString(dt);
            addon.FileRemark = "";
            addon.IsSave = 0;
            addon.PhotoFile = "";
            addon.DocumentID = 0;
            addon.PhotoWidth = 0;
            addon.PhotoHeight = 0;
            addon.ViewNum = 0;
            addon.IsDel = 0;
            addon.PhotoTitle = "";
            addon.OriginFileName = att.FileName;
            addon.MainID = 0;
            // The caller appends a comma, so a failed insert shows up as "0,".
            if (addon.AddNewAddon(out OutFileID)) return OutFileID.ToString(); else return "0";
        }

        /// <summary>
        /// Formats one body for display: "null" when it is missing, otherwise the first 1000
        /// characters followed by "..." for longer text. A 1500-character body yields 1000
        /// characters plus "...".
        /// </summary>
        static string processBody(string bodytype, string body)
        {
            string s = "";
            if (body != null)
            {
                if (body.Length > 1000)
                {
                    s += bodytype + ": " + body.Substring(0, 1000) + "...<br/>";
                }
                else
                {
                    s += bodytype + ": " + body + "<br/>";
                }
            }
            else s += bodytype + ": null<br/>";
            return s;
        }

        //删除相关推出指定id号的邮件
        public bool delPopMsgID(string serveraddress, string username, string password, string num)
        {
            // Deletes the first message whose server ID equals num. It returns true once that
            // message is deleted and the connection closed, and false when no message matches or
            // an exception occurs.
            objPOP3 = new POP3(serveraddress, username, password);
            String s = "";
            if (objPOP3.Connect())
                s = "Connected";
            else s = "Can't connect";


            try
            {
                if (objPOP3.Login())
                    s += "Logged in";
                else s += "Can't login";

                objPOP3.QueryServer();

                s += "Emails count: " + objPOP3.TotalMailCount + "<br/>";

                for (int i = 1; i <= objPOP3.TotalMailCount; i++)
                {
                    // Indexes are scanned from 1 upward, so only the lowest matching index is
                    // deleted.
                    if (objPOP3.GetID(i) == num)
                    {
                        objPOP3.DeleteMessage(i);                        
                        objPOP3.Close();
                        return true;
                    }
                }
                objPOP3.Close();
                return false;
            }
            catch (Exception e2)
            {
                s += e2.Message + "<br/>";
                objPOP3.Close();
                return false;
            }
        }


        //废
        public void del(string serveraddress, string username, string password, int num)
        {
            // For each message it builds an HTML summary row, writes the raw message to a .eml
            // file named by index, and then calls DeleteMessage with the same num on every pass.
            objPOP3 = new POP3(serveraddress, username, password);
            String s = "";
            String sx;
            DataTable dt = new DataTable();
            if (objPOP3.Connect())
                s = "Connected";
            else s = "Can't connect";

            try
            {
                if (objPOP3.Login())
                    s += "Logged in";
                else s += "Can't login";

                objPOP3.QueryServer();

                s += "Emails count: " + objPOP3.TotalMailCount + "<br/>";
                DataColumn dc = dt.Columns.Add("ID", typeof(int));
                dt.Columns.Add("Body", typeof(string));
                dt.Columns.Add("local", typeof(string));
                dt.PrimaryKey = new DataColumn[] { dc };

                for (int i = 1; i <= objPOP3.TotalMailCount; i++)
                {
                    EmailMessage objEmail = objPOP3.GetMessage(i, false);
                    sx = "NEW MESSAGE:------------------<br/>";
                    sx += "FROM: " + objEmail.From + "<br/>";
                    sx += "TO: " + objEmail.To + "<br/>";
                    sx += "CC: " + objEmail.Cc + "<br/>";
                    sx += "SUBJECT: " + objEmail.Subject + "<br/>";
                    sx += "DATE: " + objEmail.Date + "<br/>";
                    sx += "CONTENT-TYPE: " + objEmail.ContentType + "<br/>";
                    sx += "CHARSET: " + objEmail.Charset + "<br/>";
                    sx += "MESSAGE-ID: " + objEmail.GetCustomHeader("Message-ID") + "<br/>";
                    sx += "MESSAGE SIZE: " + objEmail.Size + "<br/>";

                    s += "----------END<br/>";
                    s += sx;

                    dt.Rows.Add(i, sx, "d:\\pop3\\m_"+i.ToString()+".eml");

                    // StreamWriter replaces any existing file with the same index name.
                    System.IO.StreamWriter m = new System.IO.StreamWriter("d:\\pop3\\m_"+i.ToString()+".eml");
                    m.Write(objEmail.ToString());
                    m.Close();


                    objPOP3.DeleteMessage(num);
                }

                objPOP3.Close();
            }
            catch (Exception e2)
            {
                s += e2.Message + "<br/>";
                objPOP3.Close();
            }
        }

        //删除列表（未测）
        public void del(string serveraddress, string username, string password, int[] num)
        {
            // Same walk as the single-number overload, but after each message is saved every
            // number in the array is passed to DeleteMessage.
            objPOP3 = new POP3(serveraddress, username, password);
            String s = "";
            String sx;
            DataTable dt = new DataTable();

            if (objPOP3.Connect())
                s = "Connected";
            else s = "Can't connect";



            try
            {
                if (objPOP3.Login())
                    s += "Logged in";
                else s += "Can't login";

                objPOP3.QueryServer();

                s += "Emails count: " + objPOP3.TotalMailCount + "<br/>";
                DataColumn dc = dt.Columns.Add("ID", typeof(int));
                dt.Columns.Add("Body", typeof(string));
                dt.Columns.Add("local", typeof(string));
                dt.PrimaryKey = new DataColumn[] { dc };

                for (int i = 1; i <= objPOP3.TotalMailCount; i++)
                {
                    EmailMessage objEmail = objPOP3.GetMessage(i, false);
                    sx = "NEW MESSAGE:------------------<br/>";
                    sx += "FROM: " + objEmail.From + "<br/>";
                    sx += "TO: " + objEmail.To + "<br/>";
                    sx += "CC: " + objEmail.Cc + "<br/>";
                    sx += "SUBJECT: " + objEmail.Subject + "<br/>";
                    sx += "DATE: " + objEmail.Date + "<br/>";
                    sx += "CONTENT-TYPE: " + objEmail.ContentType + "<br/>";
                    sx += "CHARSET: " + objEmail.Charset + "<br/>";
                    sx += "MESSAGE-ID: " + objEmail.GetCustomHeader("Message-ID") + "<br/>";
                    sx += "MESSAGE SIZE: " + objEmail.Size + "<br/>";

                    s += "----------END<br/>";
                    s += sx;

                    dt.Rows.Add(i, sx, "d:\\pop3\\m_"+i.ToString()+".eml");

                    System.IO.StreamWriter m = new System.IO.StreamWriter("d:\\pop3\\m_"+i.ToString()+".eml");
                    m.Write(objEmail.ToString());
                    m.Close();


                    // The whole array is sent again on each pass of the outer loop, once per
                    // message in the mailbox.
                    foreach (int numi in num)
                    {
                        objPOP3.DeleteMessage(numi);
                    }
                }

                objPOP3.Close();
            }
            catch (Exception e2)
            {
                s += e2.Message + "<br/>";
                objPOP3.Close();
            }
        }



        //附件中文乱码转换
        public static string ConvertFromQPString(string quoted_printableString)
        {
            // Soft line breaks "=\r\n" are removed first. A "=XX" below 128 becomes one byte; for
            // example "=41" becomes 0x41, or 'A', and i advances by 2. A value of 128 or more is
            // read together with the next escape as "=XX=YY", decoded as two bytes with
            // Encoding.Default, and i advances by 5.
            string trueValue = quoted_printableString;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            trueValue = trueValue.Replace("=\r\n", "");

            for (int i = 0; i < trueValue.Length; i++)
            {
                if (trueValue[i] == '=')
                {
                    try
                    {
                        // Invalid hex makes HexToDec return -1, which passes this test but fails
                        // the next one. In that case nothing is appended, i does not advance, and
                        // the characters after '=' are copied as plain text.
                        if (HexToDec(trueValue.Substring(i + 1, 2)) < 128)
                        {
                            if (HexToDec(trueValue.Substring(i + 1, 2)) >= 0)
                            {
                                byte[] data = new byte[1] { (byte)(HexToDec(trueValue.Substring(i + 1, 2))) };
                                sb.Append(System.Text.Encoding.Default.GetString(data));
                                i += 2;
                            }
                        }
                        else
                            if (trueValue[i + 1] != '=')
                            {
                                byte[] data = new byte[2] { (byte)(HexToDec(trueValue.Substring(i + 1, 2))), (byte)(HexToDec(trueValue.Substring(i + 4, 2))) };
                                sb.Append(System.Text.Encoding.Default.GetString(data));
                                i += 5;
                            }
                    }
                    catch
                    {
                        // An escape cut short at the end of the string throws in Substring, and
                        // the '=' is then kept literally.
                        sb.Append(trueValue.Substring(i, 1));
                    }
                }
                else
                {
                    sb.Append(trueValue.Substring(i, 1));
                }
            }
            return sb.ToString();
        }

        //16进制转10进制
        static int HexToDec(string hex)
        {
            // Only the digits 0-9 and upper-case A-F are accepted; any other character, including
            // lower-case hex, returns -1. "4F" gives 4*16+15 = 79, and an empty string gives 0.
            int dec = 0;
            string digits = "0123456789ABCDEF";
            for (int i = 0; i < hex.Length; i++)
            {
                if (digits.IndexOf(hex[i]) == -1)
                {
                    return -1;
                }
                dec = dec * 16 + digits.IndexOf(hex[i]);
            }
            return dec;
        }
    }
}
