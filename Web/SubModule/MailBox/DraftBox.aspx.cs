/*
 * Deletes the checked drafts. Tools.GetIds gathers MailID values from the CheckRow selections in
 * GridViewDraft, DeleteRows removes those rows from oaMailBox, and the redirect to the current URL
 * reloads the page.
 */
using System;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Web.SubModule.MailBox
{
    public partial class DraftBox : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            DataAccess _Data = new DataAccess();
            _Data.DeleteRows(Tools.GetIds("MailID", "CheckRow", this.GridViewDraft), "MailID", "oaMailBox");
            _Data.Close();
            Response.Redirect(Request.Url.ToString());
        }
    }
}
