/*
 * Keeps a uid value in the query string of every page that uses this master. When uid is missing,
 * the page redirects to its own URL with the session user id appended.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace ZenviVia.Web.Blog.Masters
{
    public partial class Site : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Once uid is present no redirect happens, so the appended value ends the loop after
            // one round trip.
            if (Request.QueryString["uid"] == null)
            {
                // The join character depends on whether a query string already exists, so
                // page.aspx?a=1 becomes page.aspx?a=1&uid=5 while page.aspx becomes
                // page.aspx?uid=5.
                if (Request.Url.ToString().IndexOf('?') > -1)
                {
                    Response.Redirect(Request.Url.ToString() + "&uid=" + Session["userid"], true);
                }
                else
                {
                    Response.Redirect(Request.Url.ToString() + "?uid=" + Session["userid"], true);
                }
            }
        }
    }
}
