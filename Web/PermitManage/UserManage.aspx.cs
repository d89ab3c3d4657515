/*
 * Appends the permission codes ticked in one grid to the PermitCode of every user ticked in the
 * other grid, then reloads the page. A single UPDATE built by string concatenation does the work,
 * and it adds the codes onto each user's existing value rather than replacing it.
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
using ZenviVia.Role;

namespace ZenviVia.Web.PermitManage
{
    public class UserManage : System.Web.UI.Page
    {
        protected UserAllow UserAllow1;
        protected HtmlForm form1;
        protected GridView GridViewUser;
        protected SqlDataSource SqlDataSource2;
        protected GridView GridView1;
        protected SqlDataSource SqlDataSource1;
        protected Button ButtonNew;

        string uidstr;
        string ids;
        DataAccess data = new DataAccess();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void ButtonNew_Click(object sender, EventArgs e)
        {
            // The two calls differ in the column read, the checkbox name, the grid and the second
            // GetIdstr argument.
            ids = Tools.GetIdstr(Tools.GetIds("PermitCode", "CheckRow", GridViewUser), 0);
            uidstr = Tools.GetIdstr(Tools.GetIds("UserID", "CheckUser", GridView1), 1);
            data.UpdateRow("oaptUserPermit", " PermitCode=PermitCode+'" + ids.Replace("'", "''") + "' WHERE UserID in( " + uidstr + ")");
            // Redirecting to the same URL reloads the grids with the updated data as a plain GET.
            Response.Redirect(Request.Url.ToString());
        }
    }
}
