/*
 * Shows one record fetched by RoleClass.GetSingleRole for the id query value: its subject,
 * content, sender name, send time, a category label and attachment icons from Addon. Nothing is
 * filled on postbacks, when id is empty, or when the lookup returns false.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZenviVia.Role;
using ZenviVia.Roles;

namespace ZenviVia.Web.role
{
    public partial class Show : System.Web.UI.Page
    {
        /// <summary>
        /// Static, so every request to this page shares one value instead of each user having its
        /// own.
        /// </summary>
        private static int id;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!(string.IsNullOrEmpty(Request.QueryString["id"]) || Page.IsPostBack))
            {
                id = Convert.ToInt32(Request.QueryString["id"]);
                RoleClass rc = new RoleClass();
                if (rc.GetSingleRole(id))
                {
                    lblSubject.Text = rc.Subject;
                    lblContent.Text = rc.Content;
                    lblSender.Text = Users.GetUserNameByUserID(rc.FromID);
                    lblSendTime.Text = Convert.ToString(rc.SendTime);
                    if (rc.TypeId == 1)
                        lblClass.Text = "公司制度";
                    else
                    {
                        lblClass.Text = "公司文化";
                    }
                    lblAddon.Text = Addon.GetAddonIconByMainID(id);
                }
            }
        }
    }
}
