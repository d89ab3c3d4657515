/*
 * Page_Init takes the user id from Session["userid"], or else from the Forms identity name. It
 * ends the response with a denial message when that id is empty or Users.IsPermit rejects it for
 * PermitValue, so the host page never renders.
 */
using System;
using ZenviVia.Role;

namespace ZenviVia.Web
{
    /// <summary>
    /// 页面权限:只有拥有PermitValue权限的用户才能看到所在页面
    /// </summary>
    public class UserAllow : System.Web.UI.UserControl
    {
        public string PermitValue;

        protected void Page_Init(object sender, EventArgs e)
        {
            string userid = Session["userid"] != null ? Session["userid"].ToString() : Context.User.Identity.Name;
            if (userid == string.Empty || !Users.IsPermit(userid, PermitValue))
            {
                Response.Write("对不起，您没有访问此页面的权限！");
                Response.End();
            }
        }
    }
}
