/*
 * Handles login. Page_Load shows a notice on the first request when info is "timeout" or
 * "repassok". btnLogin_Click requires both fields and checks them with Users.Login, passing the
 * MD5 hash of the password and the client address. On success it sets a Forms cookie named by the
 * user id, adds the id to the application-wide userslogin list and redirects to the main page.
 */
using System;
using System.Web.Security;
using System.Web.UI.WebControls;
using ZenviVia.Role;

namespace ZenviVia.Web
{
    /// <summary>
    /// 登录:Users.Login验证,Forms票据以UserID命名,记入在线用户
    /// </summary>
    public class Login : System.Web.UI.Page
    {
        protected TextBox txtUserName;
        protected TextBox txtPassword;
        protected Label lblInfo;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && Request.QueryString["info"] == "timeout")
                lblInfo.Text = "登录超时，请重新登录！";
            else if (!IsPostBack && Request.QueryString["info"] == "repassok")
                lblInfo.Text = "密码修改成功，请用新密码登录！";
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            if (txtUserName.Text.Trim() == string.Empty || txtPassword.Text == string.Empty)
            {
                lblInfo.Text = "请输入用户名和密码！";
                return;
            }
            string userid = Users.Login(txtUserName.Text.Trim(), Tools.Encrypt(txtPassword.Text), Request.UserHostAddress);
            // Users.Login returns null for a failed login, so no cookie is set.
            if (userid == null)
            {
                lblInfo.Text = "用户名或密码错误！";
                return;
            }
            // false makes it a session cookie that is not kept after the browser closes.
            FormsAuthentication.SetAuthCookie(userid, false);
            Application.Lock();
            // The list reads "id,id,"; the leading comma makes only whole ids match, e.g. "12,3,"
            // contains ",3," but not ",2,". A null list concatenates as "", and Lock stops two
            // logins overwriting each other's append.
            if (!("," + Application["userslogin"]).Contains("," + userid + ","))
                Application["userslogin"] = Application["userslogin"] + userid + ",";
            Application.UnLock();
            Response.Redirect("/Main_Default.aspx");
        }
    }
}
