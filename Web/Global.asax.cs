/*
 * Keeps application-wide counts of sessions and logged-in users, and rebuilds the user's roles on
 * each request from the forms authentication cookie. user_sessions starts at 0 and is raised or
 * lowered under Application.Lock as sessions start and end. userslogin is a comma-separated list
 * of user ids; when a session ends, RemoveOnlineUser drops that session's user from the list.
 * Application_AuthenticateRequest decrypts the forms ticket and splits its UserData on commas into
 * the role names of a GenericPrincipal.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Security.Principal;
using System.Web.Security;
using System.Web.UI.WebControls;
namespace ZenviVia.Web
{
    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
            Application["user_sessions"] = 0;
        }


        protected void Application_End(object sender, EventArgs e)
        {
        }

        private void Session_Start(object sender, System.EventArgs e)
        {
            Application.Lock();
            // Locking around the read and the write stops two sessions that start together from
            // losing an increment.
            Application["user_sessions"] = (int)Application["user_sessions"] + 1;
            Application.UnLock();

        }
        /// <summary>
        /// 服务器自动注销用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Session_End(object sender, System.EventArgs e)
        {
            Application.Lock();
            Application["user_sessions"] = (int)Application["user_sessions"] - 1;
            Application.UnLock();

            // If the list was never created, it is set to an empty string and nothing is removed;
            // later session ends then find a non-null list.
            if (Application["userslogin"] == null)
            {
                Application.Lock();
                Application["userslogin"] = string.Empty;
                Application.UnLock();
                return;
            }

            // Removal happens only when userid is set. Session "myid" is used in place of userid
            // when it exists.
            if (Session["userid"] != null)
                RemoveOnlineUser((Session["myid"] ?? Session["userid"]).ToString());

        }

        protected void RemoveOnlineUser(string userid)
        {
            System.Text.StringBuilder strTemp = new System.Text.StringBuilder();



            Application.Lock();
            // Example: list "3,7,12," with userid "7" splits into "3", "7", "12" and "". It is
            // rebuilt as "3,12,", because every entry equal to the id and every blank entry is
            // dropped.
            string[] uidList = Application["userslogin"].ToString().Split(new char[] { ',' });
            foreach (string uid in uidList)
            {
                if (uid != userid && uid.Trim() != string.Empty)
                {
                    strTemp.AppendFormat("{0},", uid);
                }
            }

            Application["userslogin"] = strTemp.ToString();
            Application.UnLock();
            //清除用户的cookie
            System.Web.Security.FormsAuthentication.SignOut();
        }



        /// <summary>
        /// Acts only on pages that hold a Label named LblTime. If the "time" query value falls on
        /// today, the label shows the current date and time; otherwise it shows that value as
        /// yyyy-MM-dd. DateTime.Parse throws on text it cannot read.
        /// </summary>
        protected void Page_PreInit(object sender, Role.PageEventArgs e)
        {

            Label lblTime = (Label)e.Page.FindControl("LblTime");
            if (lblTime == null)
            {
                return;
            }

            if (Request.QueryString["time"] != null)
            {
                DateTime dtime = DateTime.Parse(Request.QueryString["time"]);
                if (string.Format("{0:yyyy-MM-dd}", dtime) == string.Format("{0:yyyy-MM-dd}", System.DateTime.Now))
                {
                    lblTime.Text = System.DateTime.Now.ToString();
                }
                else
                {
                    lblTime.Text = string.Format("{0:yyyy-MM-dd}", dtime);
                }
            }

        }




        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
            string authName = System.Web.Security.FormsAuthentication.FormsCookieName;
            HttpCookie authCookie = Context.Request.Cookies[authName];
            if (null == authCookie)
                return;

            if (string.IsNullOrEmpty(authCookie.Value))
                return;

            FormsAuthenticationTicket authTicket = FormsAuthentication.Decrypt(authCookie.Value);
            if (null == authTicket)
                return;

            // Example: UserData "admin,editor" gives the roles "admin" and "editor"; an empty
            // UserData gives one empty role name.
            string[] roles = authTicket.UserData.Split(new char[] { ',' });
            FormsIdentity id = new FormsIdentity(authTicket);
            GenericPrincipal principal = new System.Security.Principal.GenericPrincipal(id, roles);
            Context.User = principal;
        }
    }
}
