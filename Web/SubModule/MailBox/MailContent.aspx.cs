/*
 * Writes the HTML-encoded body of one mail, chosen by the id query value and limited to rows whose
 * UserID is the session user, so a mail owned by someone else reads as having no content.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Data;

namespace ZenviVia.Web.SubModule.MailBox
{
    public partial class MailContent : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int MailID = Convert.ToInt32(Request.QueryString["id"]);
            // Convert.ToInt32 turns a missing id into 0, so without an id nothing is written at
            // all.
            if (MailID > 0)
            {
                DataAccess da = new DataAccess();
                System.Data.SqlClient.SqlDataReader sdr = da.GetSqlDataReader("SELECT   Body    From oaMailBox  WHERE   UserID = " + Session["userid"] + " and MailID= " + MailID);
                if (sdr.Read())
                {
                    Response.Write(Server.HtmlEncode(Convert.ToString(sdr.GetValue(0))));
                }
                else
                {
                    Response.Write("该邮件无内容");
                }
                sdr.Close();
                da.Close();
            }

        }
    }
}
