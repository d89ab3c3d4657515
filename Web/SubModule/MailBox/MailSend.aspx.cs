/*
 * Composes mail for the session user. A message can be loaded from oaMailBox by the mailid query
 * value, sent over SMTP with the sender's stored server and credentials, or saved back to
 * oaMailBox as a new row. Sending builds the page-level message field and reports its outcome
 * through client_SendCompleted, which writes LabelStats and sets mailSent. Send and save both call
 * memail.SetMail for the session user before reading its sender fields. The page object, and so
 * every field here, is new on each request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Net.Mail;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Model;

namespace ZenviVia.Web.SubModule.MailBox
{
    public partial class MailSend : System.Web.UI.Page
    {
        public pureMail memail = new pureMail();
        string mailid=string.Empty ;
        /// <summary>
        /// Filled in by SendSMTPEMail and disposed by CancelSendMail; each request has its own
        /// instance.
        /// </summary>
        MailMessage message = new MailMessage();
        DataAccess data = new DataAccess();
        protected void Page_Load(object sender, EventArgs e)
        {
            mailid = Request.QueryString["mailid"];
            // A stored message is loaded only on the first GET, so a postback keeps what the user
            // typed; without mailid, the email query value prefills MailTo only while it is empty.
            if (mailid != string.Empty && mailid != null)
            {
                if (!IsPostBack) LoadDraft(mailid);
            }
            else{
                if(MailTo.Text=="")
                {
                MailTo.Text = Request.QueryString["email"];
                }
            }
        }
        private void LoadDraft(string mailid)
        {
            int draftid;
            // A non-numeric mailid loads nothing and leaves the form blank.
            if (!int.TryParse(mailid, out draftid))
            {
                return;
            }
            // This overload takes a column list, a table and a condition; the condition also
            // matches the session user, so rows of other users are not found.
            SqlDataReader sdr=  data.GetSqlDataReader("MailTo,MailFrom,Subject,Body,MailCC", "oaMailBox", " MailID=" + draftid + " AND userid=" + Session["userid"].ToString());
            if(sdr.Read())
            {
                // Columns are read by position, in the order of the column list above.
                MailTo.Text =sdr.GetValue(0).ToString();
                MailFrom.Text = sdr.GetValue(1).ToString();
                MailSubject.Text = sdr.GetValue(2).ToString();
                MailBody.Text = sdr.GetValue(3).ToString();
                MailCC.Text = sdr.GetValue(4).ToString();
            }
            sdr.Close();
            data.Close();
         }
        //send mail
        public void SendSMTPEMail(string strSmtpServer, string strFrom, string strID, string strFromPass)
        {

            SmtpClient client = new SmtpClient(strSmtpServer);
            client.SendCompleted += new SendCompletedEventHandler(client_SendCompleted);
            client.UseDefaultCredentials = false;
            client.Credentials = new System.Net.NetworkCredential(strID, strFromPass);
            client.DeliveryMethod = SmtpDeliveryMethod.Network;

            message.BodyEncoding = System.Text.Encoding.GetEncoding("GB2312");
            message.From = new MailAddress(strFrom);
            // MailTo and MailCC must each hold a single address, because MailAddress throws on a
            // list or a malformed address before any send happens.
            message.To.Add(new MailAddress(MailTo.Text));
            if (MailCC.Text != "") message.CC.Add(new MailAddress(MailCC.Text));
            message.Subject = MailSubject.Text;
            message.Body = MailBody.Text;
            if (AttFile.FileName!=""&& AttFile.PostedFile.FileName != "")
            {
                // The limit is 10240000 bytes, which is 10000 KB. An oversized file returns before
                // client.Send, so nothing is mailed and LabelStats shows the size message.
                if (AttFile.PostedFile.ContentLength > 10240000)
                {
                    this.LabelStats.Text = "The file you selected is larger than 10MB";
                    return;
                }
                // attachment uploaded
                 
                message.Attachments.Add(new Attachment(AttFile.PostedFile.InputStream,AttFile.FileName));
      
            }
            message.IsBodyHtml = false;
            string userToken = "发送已完成";
            // Mono does not hold the page for SendAsync: send, then give the outcome as its callback does
            Exception error = null;
            // Catching every exception here stops a failed send from ending the request; the error
            // text is shown instead.
            try { client.Send(message); } catch (Exception ex) { error = ex; }
            // The cancelled flag is false on this path, so only the error branch or the success
            // branch is reached from here.
            client_SendCompleted(client, new System.ComponentModel.AsyncCompletedEventArgs(error, false, userToken));
        }
        //the call back of send mail
        public void client_SendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // UserState carries the token string that the caller passed in.
            String token = (string)e.UserState;
            if (e.Cancelled)
            {
                LabelStats.Text = "[" + token + "] 发送已取消";
            }
            else if (e.Error != null)

            { LabelStats.Text = "[" + token + "] " + e.Error.ToString();

            }
            else
            {
                LabelStats.Text = "发送已完成.";
                // Recorded so that CancelSendMail leaves a message that was already sent alone.
                mailSent = true;
            }
        }
        /// <summary>
        /// 取消邮件发送
        /// </summary>
        public void CancelSendMail()
        {
            // mailSent starts false on every request because the page object is rebuilt, so only a
            // successful send earlier in the same request sets it.
            if (!mailSent)
            {
                message.Dispose();
            }
        }
        bool mailSent = false;
        protected void SendDo_Click(object sender, EventArgs e)
        {
            memail.SetMail(Session["userid"].ToString());
            // Name is passed as the SMTP login id and Pass as its password; Email becomes the From
            // address.
            SendSMTPEMail(memail.Smtp, memail.Email, memail.Name, memail.Pass);            
        }

        protected void SendCanncel_Click(object sender, EventArgs e)
        {
            CancelSendMail();
        }
        /// <summary>
        /// 提供对已选文件的访问。
        /// </summary>
        /// <returns>上传是否成功</returns>
        private bool SaveFiles()
        {
            HttpFileCollection hfc = HttpContext.Current.Request.Files;
            try
            {
                for (int i = 0; i < hfc.Count; i++)
                {
                    HttpPostedFile hpf = hfc[i];
                    string FileName = System.IO.Path.GetFileName(hpf.FileName);
                    if (FileName != "")
                    {
                        string extension = System.IO.Path.GetExtension(FileName);  // 文件上传扩展名
                        hpf.SaveAs(HttpContext.Current.Request.MapPath("upFiles/") + FileName);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }
        
        protected void SendSave_Click(object sender, EventArgs e)
        {
            memail.SetMail(Session["userid"].ToString());
            // UserID goes in unquoted as a number, and only the attachment's file name is stored,
            // not its contents. LoadDraft reads MailTo through MailCC back from this table by
            // MailID.
            data.insertRow("oaMailBox","UserID,MailFrom,MailTo,Subject,Body,MailCC,MailATT,MailType",Session["userid"].ToString()+",'"+SqlText(memail.Email)+"','"+SqlText(MailTo.Text)+"','"+SqlText(MailSubject.Text)+"','"+SqlText(MailBody.Text)+"','"+SqlText(MailCC.Text)+"','"+SqlText(AttFile.FileName)+"',1");
                    
        }
           
    }
}
