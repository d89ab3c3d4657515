/*
 * Drives the login page, the main frame and the timeout redirect through Site, and checks the HTML
 * that comes back. The local Login posts the login form without checking where it lands, unlike
 * Site.LoggedIn, so refused logins can be examined. Tests that need a plain user create one with
 * Db.NewUser, set its permit codes to "2," and log in with password pw. The session test then
 * drops the ASP.NET session cookie and checks that pages still render for that user.
 */
using System.Collections.Generic;
using Xunit;

namespace ZenviVia.Tests
{
    // Part A through HTTP: Login.aspx, the main frame and its menu, the session's restore.
    public class StartTests
    {
        /// <summary>
        /// Loads Login.aspx first so the post carries that page's hidden WebForms fields and goes
        /// back to its URL; afterwards s.Url and s.Html hold where the post ended after any
        /// redirects.
        /// </summary>
        static Site Login(string user, string password)
        {
            Site s = new Site();
            s.Get("/Login.aspx");
            s.Post(new Dictionary<string, string> { { "txtUserName", user }, { "txtPassword", password }, { "btnLogin", "登录" } });
            return s;
        }

        [Fact]
        public void LoginOpensTheMainFrameWithNameDepartmentPositionAndMenu()
        {
            // The administrator's frame must show the name, department and position captions, the
            // management help document, and the SMS and online-user entries.
            Site s = Login("administrator", "admin");
            Assert.Contains("/Main_Default.aspx", s.Url);
            Assert.Contains("姓名:管理员", s.Html);
            Assert.Contains("部门:办公室", s.Html);
            Assert.Contains("职位:总经理", s.Html);
            Assert.Contains("OA管理层使用帮助.doc", s.Html);
            Assert.Contains("title=\"短信中心\"><span class=\"img3\">", s.Html);
            // the button is a sized image: an empty span is 0 px wide
            Assert.Contains(".img3 { display: inline-block; width: 16px; height: 16px; background: url(/Images/sms.gif); }", s.Html);
            Assert.Contains("fGotoifm('/UserSetting.aspx')", s.Html);
            Assert.Contains("fGotoifm('/PermitManage/Online.aspx')", s.Html);
            Assert.Contains("<iframe id=\"ifm\"", s.Html);
            // The picture behind the SMS button must be a real GIF file, checked by its first
            // characters as text.
            Assert.StartsWith("GIF8", s.Get("/Images/sms.gif"));
        }

        [Fact]
        public void MenuAndButtonsFollowTheUsersPermits()
        {
            int id = Db.NewUser("周九");
            // With only permit 2 the frame keeps the settings link, offers the ordinary user's
            // help document, and drops the online list and the SMS center.
            new ZenviVia.Data.DataAccess().UpdateRow("oaptUserPermit", "PermitCode='2,' WHERE UserID=" + id);
            Site s = Login(Db.UserName(id), "pw");
            Assert.Contains("姓名:周九", s.Html);
            Assert.Contains("OA普通用户使用帮助.doc", s.Html);
            Assert.Contains("fGotoifm('/UserSetting.aspx')", s.Html);
            Assert.DoesNotContain("Online.aspx", s.Html);
            Assert.DoesNotContain("短信中心", s.Html);
        }

        [Fact]
        public void WrongPasswordAndEmptyFieldsAreRefused()
        {
            // A wrong password stays on Login.aspx with an error, while an empty password gives a
            // different message asking for both fields.
            Site s = Login("administrator", "nope");
            Assert.Contains("/Login.aspx", s.Url);
            Assert.Contains("用户名或密码错误", s.Html);
            s = Login("administrator", "");
            Assert.Contains("请输入用户名和密码", s.Html);
        }

        [Fact]
        public void AnExpiredSessionIsRestoredFromTheLoginCookie()
        {
            int id = Db.NewUser("吴十");
            new ZenviVia.Data.DataAccess().UpdateRow("oaptUserPermit", "PermitCode='2,' WHERE UserID=" + id);
            Site s = Login(Db.UserName(id), "pw");
            // Marking the session cookie expired stops the container from sending it, so the next
            // request starts a new session. The page must still show this user, restored from the
            // cookies the login left.
            s.Cookies.GetCookies(new System.Uri(Site.Root))["ASP.NET_SessionId"].Expired = true;
            s.Get("/UserSetting.aspx");
            Assert.Contains("/UserSetting.aspx", s.Url);
            Assert.Contains("吴十", s.Html);
            // Done a second time so the restore is checked on the main frame with its menu, as
            // well as on a content page.
            s.Cookies.GetCookies(new System.Uri(Site.Root))["ASP.NET_SessionId"].Expired = true;
            Assert.Contains("姓名:吴十", s.Get("/Main_Default.aspx"));
            Assert.Contains("fGotoifm('/UserSetting.aspx')", s.Html);
        }

        [Fact]
        public void WithoutLoginCookieTheBrowserGoesToLogin()
        {
            // A fresh Site starts with an empty cookie container.
            Site s = new Site();
            s.Get("/Main_Default.aspx");
            // With no login at all, the frame redirects to Login.aspx with info=timeout, which
            // shows the timeout text; info=repassok shows the password-changed text instead.
            Assert.Contains("/Login.aspx?info=timeout", s.Url);
            Assert.Contains("登录超时", s.Html);
            Assert.Contains("密码修改成功", s.Get("/Login.aspx?info=repassok"));
            // content pages, with or without the UserAllow control, go there too
            foreach (string page in new[] { "/UserSetting.aspx", "/PermitManage/PushPermit.aspx", "/SubModule/Message/Send.aspx" })
            {
                // Each page is requested from the same cookieless client and must redirect on its
                // own.
                s.Get(page);
                Assert.Contains("/Login.aspx?info=timeout", s.Url);
                Assert.Contains("登录超时，请重新登录！", s.Html);
            }
        }
    }
}
