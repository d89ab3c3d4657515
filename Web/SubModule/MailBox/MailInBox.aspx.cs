/*
 * Shows the user's inbox from oaMailBox and keeps it in step with the POP server. On the first
 * request and on ButtonPop it logs in with the mailbox settings that pureMail.SetMail loads for
 * Session["userid"]. Deletions remove the POP message before the database rows.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZenviVia.Model;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Web.SubModule.MailBox
{
    public class MailInBox : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected UserAllow UserAllow1;
        protected TextBox TextBox1;
        protected Button ButtonPop;
        protected Button ButtonDel;
        protected GridView GridViewInBox;
        protected SqlDataSource SqlDataSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // SetMail runs on every request, so the POP host, name and password are loaded before
            // any row or button handler uses them.
            memail.SetMail(Session["userid"].ToString());

            if (!IsPostBack)
            {
                mymail.Login(memail.Pop, memail.Name, memail.Pass, Convert.ToInt32(Session["userid"]), 10);
            }
        }
        /// <summary>
        /// 删除前，先删除自己服务器POP上的邮件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridViewInBox_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
           mymail. delPopMsgID(memail.Pop, memail.Name, memail.Pass, GridViewInBox.DataKeys[e.RowIndex]["MessageId"].ToString());
        }
        
        protected void ButtonPop_Click(object sender, EventArgs e)
        {
           
            memail.SetMail(Session["userid"].ToString());
            // The last argument comes from TextBox1 instead of the fixed 10 used on first load,
            // and Convert.ToInt32 throws if it is not an integer. The grid is rebound afterwards.
            mymail.Login(memail.Pop, memail.Name, memail.Pass, Convert.ToInt32(Session["userid"]), Convert.ToInt32(TextBox1.Text));
            GridViewInBox.DataBind();
        }
        protected void ButtonDel_Click(object sender, EventArgs e)
        {
            #region 在进行多条件删除前，先删除自己服务器POP上的邮件
            string[] Ids = Tools.GetIds("MessageId", "CheckBox", GridViewInBox);
            foreach (string id in Ids)
            {
                mymail.delPopMsgID(memail.Pop, memail.Name, memail.Pass, id);
            }
            #endregion

            DataAccess sd = new DataAccess();
            // The same ticked rows supply MessageId for the POP deletes, MailID for the oaMailBox
            // rows and MailATT for the attachments removed through Addon.
            sd.DeleteRows(Tools.GetIds("MailID", "CheckBox", GridViewInBox), "MailID", "oaMailBox");
            //删除附件
            Addon adn = new Addon();
            adn.DeleteAddon(Tools.GetIds("MailATT", "CheckBox", GridViewInBox), 1, "");
            Response.Redirect("MailInBox.aspx");
        }
        
        private Mails mymail = new Mails();
        public pureMail memail = new pureMail();
    }
}
