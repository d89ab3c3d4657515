using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using ZenviVia.Data;
using ZenviVia.Role;
using static ZenviVia.Tests.Site;

namespace ZenviVia.Tests
{
    // Part C through HTTP: roles and permits, user configuration, delegation, online users, settings, login counts, trial accounts.
    public class AdminTests
    {
        /// <summary>
        /// Convert.ToString turns a null result into an empty string, so a missing row compares as
        /// "".
        /// </summary>
        static string Str(string sql)
        {
            return Convert.ToString(Db.Scalar(sql));
        }

        /// <summary>A new user who can log in: the main frame's menu needs at least one permit (个人设置).</summary>
        static int Member(string trueName, int dept = 1)
        {
            int id = Db.NewUser(trueName, dept);
            // Sets the permit list to exactly "2,", whatever Db.NewUser gave.
            new DataAccess().UpdateRow("oaptUserPermit", "PermitCode='2,' WHERE UserID=" + id);
            return id;
        }

        [Fact]
        public void NewRoleIsCreatedAndGrantedTheTickedPermits()
        {
            Site s = Site.LoggedIn();
            s.Get("/PermitManage/NewRole.aspx");
            Assert.Contains("选择角色", s.Html);
            string name = Db.Unique("角色");
            s.Post(F("TextRoleName", name, "TextDesc", "说明", "ButtonCreate", "新建"));
            // The name is unique per run, so this finds only the new role.
            string code = Str("select RoleCode from oaptRole where RoleName='" + name + "'");
            Assert.Contains("<option value=\"" + code + "\">" + name + "</option>", s.Html);
            s.Post(F("ListRole", code, s.RowBox("<td>个人设置<", "CheckRow"), "on", s.RowBox("<td>在线用户<", "CheckRow"), "on", "ButtonRoleOK", "授予权限"));
            // Permits are stored as a list in which each code is followed by a comma.
            Assert.Equal("2,3,", Str("select PermitCode from oaptRolePermit where RoleCode=" + code));
            // 类型 2 = 职位: the list and the new row go to oaptPosition
            s.Post(F("DListType", "2", "__EVENTTARGET", "DListType"));
            Assert.Contains("选择职位", s.Html);
            string pos = Db.Unique("职位");
            s.Post(F("DListType", "2", "TextRoleName", pos, "ButtonCreate", "新建"));
            Assert.Contains(">" + pos + "</option>", s.Html);
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from oaptPosition where PositionName='" + pos + "'")));
        }

        [Fact]
        public void UserManageAppendsTheTickedPermitsToTheTickedUsers()
        {
            int id = Db.NewUser("权限甲");
            Site s = Site.LoggedIn();
            s.Get("/PermitManage/UserManage.aspx");
            s.Post(F(s.RowBox("<td>登录统计<", "CheckRow"), "on", s.RowBox("<td>权限用户<", "CheckRow"), "on", s.RowBox("<td>" + Db.UserName(id) + "<", "CheckUser"), "on", "ButtonNew", "添加权限"));
            Assert.Equal("105,103,", Str("select PermitCode from oaptUserPermit where UserID=" + id));
            // IsPermit checks by page name: LoginCount is among the granted codes and NewRole is
            // not.
            Assert.True(Users.IsPermit(id.ToString(), "LoginCount"));
            Assert.False(Users.IsPermit(id.ToString(), "NewRole"));
        }

        [Fact]
        public void UserConfigMovesUsersAndSetsOrAppendsRolesAndPositions()
        {
            int a = Db.NewUser("配置甲"), b = Db.NewUser("配置乙"), dept = Db.NewDept();
            Site s = Site.LoggedIn();
            s.Get("/PermitManage/UserConfig.aspx");
            // no users picked: the code refuses and changes nothing
            s.Post(F("ListDepart", dept.ToString(), "ButtonDepat", "调动"));
            Assert.Contains("alert('请选择操作对象!');", s.Html);
            s.Post(F("ToIDS", a + "," + b, "ListDepart", dept.ToString(), "ButtonDepat", "调动"));
            Assert.Contains("alert('操作成功!');", s.Html);
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from oaUsers where DeptCode=" + dept + " and UserID in (" + a + "," + b + ")")));
            s.Post(F("ToIDS", a.ToString(), s.RowBox("<td>试用用户<", "CheckRole"), "on", "ButtonSaveRole", "设置角色"));
            Assert.Equal("1,13,", Str("select RoleCode from oaptUserPermit where UserID=" + a));
            // Only a is in ToIDS, so b's positions stay as they were.
            s.Post(F("ToIDS", a.ToString(), s.RowBox("<td>经理<", "CheckPos"), "on", "CheckBox1", "on", "ButtonSavePos", "设置职位"));
            Assert.Equal("2,", Str("select PositionCode from oaptUserPermit where UserID=" + a));
            Assert.Equal("3,", Str("select PositionCode from oaptUserPermit where UserID=" + b));
            s.Post(F("ToIDS", "", "ButtonSaveProject", "设置项目"));
            Assert.Contains("alert('请选择操作对象!');", s.Html);
        }

        [Fact]
        public void ManagerTeamListsOnlyTheUsersHoldingExactlyThatPermit()
        {
            int a = Db.NewUser(Db.Unique("持有")), b = Db.NewUser(Db.Unique("持有"));
            // "103," contains "3" as text. The page must match whole codes, so b stays out of the
            // list for permit 3.
            new DataAccess().UpdateRow("oaptUserPermit", "PermitCode='3,' WHERE UserID=" + a);
            new DataAccess().UpdateRow("oaptUserPermit", "PermitCode='103,' WHERE UserID=" + b);
            Site s = Site.LoggedIn();
            s.Get("/PermitManage/ManagerTeam.aspx");
            s.Post(F("DropDownList1", "3", "Button1", "查询"));
            Assert.Contains("<td>" + Users.UserGetTrueName(a.ToString()) + "</td><td>" + a + "</td>", s.Html);
            Assert.DoesNotContain(Users.UserGetTrueName(b.ToString()), s.Html);
            // The administrator is listed as a holder of permit 3 as well.
            Assert.Contains("<td>管理员</td>", s.Html);
        }

        [Fact]
        public void DelegateSwitchesToTheDelegatingAccountAndBack()
        {
            int id = Member("代理人");
            Site s = Site.LoggedIn();
            s.Get("/PermitManage/PushPermit.aspx");
            Assert.Contains("<option value=\"3\">在线用户</option>", s.Html);
            // With no delegate chosen, the page refuses before storing anything.
            s.Post(F("DropDownList3$cdd", "", "ListBox2", "3", "Date1", "2020-01-01", "Date2", "2099-01-01", "Button1", "委托"));
            Assert.Contains("alert('请选择委托人!')", s.Html);
            // Before any delegation the user sees no account switch.
            Site me = Site.LoggedIn(Db.UserName(id), "pw");
            me.Get("/UserSetting.aspx");
            Assert.DoesNotContain("切换帐号", me.Html);
            // The delegate value is "id:::name". A start date of yesterday puts today inside the
            // range.
            s.Post(F("DropDownList3$cdd", id + ":::代理人", "ListBox2", "3", "Date1", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), "Date2", "2099-01-01", "Button1", "委托"));
            Assert.Contains("alert('委托成功!')", s.Html);
            // One row is expected: delegating user 1 with permit 3.
            Assert.Equal("1|3", Str("select CONCAT(UserID,'|',PermitCode) from oaptUserAuthorized where AuthID=" + id));
            me.Get("/UserSetting.aspx");
            Assert.Contains("切换帐号", me.Html);
            Assert.Contains("<option value=\"1\">管理员</option>", me.Html);
            me.Post(F("DropDownList1", "1", "BtnSwitch", "切换"));
            Assert.Contains("window.top.location='Main_Default.aspx?switch=1';", me.Html);
            // the top bar and the menu are the delegating account's, with the delegated permits only
            me.Get("/Main_Default.aspx?switch=1");
            Assert.Contains("姓名:管理员", me.Html);
            Assert.Contains("切换回原帐号", me.Html);
            Assert.Contains("fGotoifm('/PermitManage/Online.aspx')", me.Html);
            Assert.DoesNotContain("fGotoifm('/UserSetting.aspx')", me.Html);
            // switch=me returns to the user's own account and permits.
            me.Get("/Main_Default.aspx?switch=me");
            Assert.Contains("姓名:代理人", me.Html);
            Assert.Contains("fGotoifm('/UserSetting.aspx')", me.Html);
            Assert.DoesNotContain("Online.aspx", me.Html);
            // a user who delegated nothing to this one
            Assert.Contains("姓名:代理人", me.Get("/Main_Default.aspx?switch=" + Db.NewUser("未委托")));
        }

        [Fact]
        public void OnlineCountsEachLoggedInUserOnce()
        {
            // The name with "&" checks that the list shows it HTML-encoded.
            int id = Member(Db.Unique("在线")), amp = Member("在&线");
            Site.LoggedIn(Db.UserName(id), "pw");
            Site.LoggedIn(Db.UserName(amp), "pw");
            string html = Site.LoggedIn().Get("/PermitManage/Online.aspx");
            // Captures the count and the comma-separated names up to the next document start.
            Match m = Regex.Match(html, "在线(\\d+)人,在线用户： (.*?)<!DOCTYPE", RegexOptions.Singleline);
            Assert.True(m.Success, html);
            // The name list ends with a comma, which is trimmed before splitting.
            string[] names = m.Groups[2].Value.TrimEnd(',').Split(',');
            Assert.Contains(Users.UserGetTrueName(id.ToString()), names);
            Assert.Contains("在&amp;线", names);
            Assert.Contains("管理员", names);
            Assert.Equal(names.Length, int.Parse(m.Groups[1].Value));
        }

        [Fact]
        public void UserSettingShowsProfileSetsReminderAndChangesPassword()
        {
            int id = Member("设置甲");
            string name = Db.UserName(id);
            Site s = Site.LoggedIn(name, "pw");
            s.Get("/UserSetting.aspx");
            Assert.Contains("用户名：" + name, s.Html);
            Assert.Contains("姓名：设置甲", s.Html);
            s.Post(F("asdf", "2", "AlertSwitch", "保存"));
            Assert.Equal(2, Users.GetAlertType(id));
            s.Post(F("CurrentPassword", "wrong", "NewPassword", "pw2", "ChangePasswordPushButton", "修改密码"));
            Assert.Contains("UserSetting.aspx?info=repassfail", s.Url);
            Assert.Contains("原始密码错误！", s.Html);
            // A failed change must leave the new password unusable. Login takes the password
            // encrypted and gives null on failure.
            Assert.Null(Users.Login(name, Tools.Encrypt("pw2"), "127.0.0.1"));
            s.Post(F("CurrentPassword", "pw", "NewPassword", "pw2", "ChangePasswordPushButton", "修改密码"));
            Assert.Contains("/Login.aspx?info=repassok", s.Url);
            Assert.Contains("密码修改成功", s.Html);
            // After a successful change, Login returns the user id as text.
            Assert.Equal(id.ToString(), Users.Login(name, Tools.Encrypt("pw2"), "127.0.0.1"));
        }

        [Fact]
        public void LoginCountShowsDaysLoggedInAndNotPerUser()
        {
            int dept = Db.NewDept();
            int a = Member("统计甲", dept), b = Db.NewUser("统计乙", dept);
            Site.LoggedIn(Db.UserName(a), "pw");
            // Today's cell text is "&nbsp" followed by the day and 日, for example "&nbsp7日" on the
            // 7th.
            string today = "&nbsp" + DateTime.Now.Day + "日";
            Site s = Site.LoggedIn();
            s.Get("/LoginCount.aspx");
            var fields = F("DdlYear", DateTime.Now.Year.ToString(), "DdlMonth", DateTime.Now.Month.ToString(), "DdlDept$cdd", dept + ":::部门", "btnSearch", "统计");
            s.Post(fields);
            // a logged in today, so today is in the first column and must not appear in the
            // second.
            Assert.Matches("<td width=\"50px\">统计甲</td><td width=\"75%\">[^<]*" + today + "[^<]*</td><td>(?:(?!" + today + ")[^<])*</td>", s.Html);
            // b never logged in, so the first column holds only &nbsp; and today sits in the
            // second.
            Assert.Matches("<td width=\"50px\">统计乙</td><td width=\"75%\">&nbsp;</td><td>[^<]*" + today + "[^<]*</td>", s.Html);
            s.Get("/LoginCount.aspx");
            // Picking one user narrows the result to that user.
            fields["DropDownList3$cdd"] = b + ":::统计乙";
            s.Post(fields);
            Assert.Contains("统计乙", s.Html);
            Assert.DoesNotContain("统计甲", s.Html);
        }

        /// <summary>
        /// Applies through the public form without logging in. It returns the new application's id,
        /// found by its unique company name.
        /// </summary>
        static int Apply(string company)
        {
            Site s = new Site();
            s.Get("/trial/sq.aspx");
            s.Post(F("company", company, "name", "李雷", "email", "lilei@localhost", "phone", "010-1234", "address", "北京", "summary", "简介", "Button1", "提交申请"));
            Assert.Contains("alert('体验申请提交成功，请等候审核！')", s.Html);
            return Convert.ToInt32(Db.Scalar("select id from oaTrial where Company='" + company + "'"));
        }

        [Fact]
        public void TrialApplicationIsStored()
        {
            string company = Db.Unique("公司");
            int nid = Apply(company);
            // A new application is stored with IsPass 0.
            Assert.Equal("李雷|lilei@localhost|简介|0", Str("select CONCAT(Name,'|',Email,'|',Summary,'|',IsPass) from oaTrial where id=" + nid));
        }

        [Fact]
        public void TrialListShowsApplicationsAndDeletesTheTickedOnes()
        {
            string company = Db.Unique("公司");
            int nid = Apply(company);
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Trial_Manage/trial_manage.aspx");
            Assert.Contains("<td>" + company + "</td><td>李雷</td>", s.Html);
            // The pass link is shown, with an empty display style, while the application waits.
            Assert.Contains("/trial/do.aspx?nid=" + nid + "&amp;action=pass\" style=\"display:\"", s.Html);
            s.Post(F(s.RowBox("<td>" + company + "<", "CheckRole"), "on", "Button1", "删除"));
            Assert.DoesNotContain(company, s.Html);
            Assert.Null(Db.Scalar("select id from oaTrial where id=" + nid));
        }

        [Fact]
        public void TrialApprovalCreatesTheAccountWithTrialPermitsOnce()
        {
            string company = Db.Unique("公司");
            int nid = Apply(company);
            Site s = Site.LoggedIn();
            // the credentials mail goes to an outside SMTP host that can't be reached: it fails and the approval goes on
            s.Get("/trial/do.aspx?nid=" + nid + "&action=pass");
            Assert.Contains("alert('已通过审核')", s.Html);
            int uid = Convert.ToInt32(Db.Scalar("select UserID from oaTrial where IsPass=1 and id=" + nid));
            // Trial accounts get names starting with priratia_.
            Assert.StartsWith("priratia_", Db.UserName(uid));
            Assert.Equal("李雷", Users.UserGetTrueName(uid.ToString()));
            // The new account gets role 13, position 3 and project 1.
            Assert.Equal("13,|3,|1,", Str("select CONCAT(RoleCode,'|',PositionCode,'|',ProjectCode) from oaptUserPermit where UserID=" + uid));
            Assert.True(Users.IsPermit(uid.ToString(), "UserSetting"));
            Assert.Contains("帐号：" + Db.UserName(uid), s.Html);
            // back to the trial list, which shows the application as passed
            string list = Regex.Match(s.Html, "window.location.href='([^']*)'").Groups[1].Value;
            Assert.Matches(company + "</td>(?:(?!<tr)[\\s\\S])*已通过", s.Get(new Uri(new Uri(s.Url), list).ToString()));
            // A second approval is refused and adds no second permit row.
            s.Get("/trial/do.aspx?nid=" + nid + "&action=pass");
            Assert.Contains("alert('设置失败')", s.Html);
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from oaptUserPermit where UserID=" + uid)));
            // Without nid the page reports a parameter error.
            Assert.Contains("alert('参数错误')", s.Get("/trial/do.aspx?action=pass"));
        }

        [Fact]
        public void TrialApprovalRefusesAUserWithoutItsPermit()
        {
            string company = Db.Unique("公司");
            int nid = Apply(company);
            Site s = Site.LoggedIn(Db.UserName(Member("无权")), "pw");
            // The refusal text starts the response, and the application stays at IsPass 0.
            Assert.StartsWith("对不起，您没有访问此页面的权限！", s.Get("/trial/do.aspx?nid=" + nid + "&action=pass"));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select IsPass from oaTrial where id=" + nid)));
        }
    }
}
