/*
 * Covers the plan pages (calendar, my plans, search, scope settings) and the work-report pages
 * (read and reply, edit, templates), plus the report permission check. Fixtures are inserted with
 * raw SQL through Db.Insert, which hands back the new id, and pages are driven through Site
 * sessions. Form bodies come from F, imported statically from Site, which takes alternating field
 * names and values. Each test creates its own users or departments so that lists and permissions
 * depend only on its own rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Xunit;
using ZenviVia.Data;
using ZenviVia.Role;
using static ZenviVia.Tests.Site;

namespace ZenviVia.Tests
{
    // Part G through HTTP: the plan calendar, my plans, plan search, plan scope, and work reports (read, edit, template).
    public class PlanTests
    {
        /// <summary>
        /// Inserts a plan that starts now and ends three days later. The manager is also the
        /// creator id, while the creator name is free text. done is stored as PlanCompletedPercent
        /// and important as PlanStatus; the calendar test expects important 1 to be drawn red and
        /// done 1 blue.
        /// </summary>
        static int NewPlan(int manager, string name, int type = 1, int done = 0, int important = 0, string creater = "创建人")
        {
            return Db.Insert("INSERT INTO oaPlan (PlanName,PlanContent,PlanBeginDate,PlanEndDate,PlanType,PlanManagerID,PlanManagerName,PlanCreaterID,PlanCreaterName,"
                + "PlanCreateTime,PlanCompletedPercent,PlanStatus) VALUES ('" + name + "','" + name + "的内容',GETDATE(),'" + DateTime.Now.AddDays(3).ToString("yyyy-MM-dd") + "'," + type + "," + manager + ",'"
                + Users.UserGetTrueName(manager.ToString()) + "'," + manager + ",'" + creater + "',GETDATE()," + done + "," + important + ")");
        }

        /// <summary>
        /// ToId is text, holding either a user id or 所有员工 for everyone. The year, month and day
        /// columns are filled from the current date.
        /// </summary>
        static int NewReport(int from, string to, string subject, int type = 1)
        {
            return Db.Insert("INSERT INTO oaReports (FromId,TypeId,ToId,Subject,Content,SendTime,AttachmentID,TheYear,TheMonth,TheDay) VALUES (" + from + "," + type + ",'"
                + to + "','" + subject + "','" + subject + "的内容',GETDATE(),''," + DateTime.Now.Year + "," + DateTime.Now.Month + "," + DateTime.Now.Day + ")");
        }

        static Site LoggedIn(int user)
        {
            return Site.LoggedIn(user, "2,");
        }

        [Fact]
        public void CalendarShowsTheMonthsPlansColouredByState()
        {
            int u = Db.NewUser("日历用户");
            NewPlan(u, "未完成要事", important: 1);
            NewPlan(u, "已完成常事", done: 1);
            // The ampersand checks that plan names are HTML-encoded on the calendar.
            NewPlan(u, "甲&乙");
            NewPlan(Db.NewUser("别人"), "别人的计划");
            Site s = LoggedIn(u);
            s.Get("/plan/plan_first.aspx");
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // A plan links to the list page for its day, here today's date, because NewPlan starts
            // plans now.
            Assert.Contains("class=font-red target='_blank' onclick=\"javascript:wo('plan_list.aspx?action=edit&time=" + today + "',650,430,0,1,'yes');\" >未完成要事</a>", s.Html);
            Assert.Contains("class=font-blue", s.Html);
            Assert.Contains(">甲&amp;乙</a>", s.Html);
            Assert.DoesNotContain("别人的计划", s.Html);
            Assert.Contains("plan_second.aspx?action=insert", s.Html);
            // months change through the lists only (no calendar arrows): 确定 goes to the chosen month with its plans
            Assert.DoesNotContain("__doPostBack('Calendar1','V", s.Html);
            // A plan created in January 2025 is inserted so that the month switch has something to
            // show.
            new DataAccess().insertRow("oaPlan", "PlanName,PlanManagerID,PlanCreateTime", "'一月的计划'," + u + ",'2025-01-15 09:00'");
            s.Post(F("DdlYear", "2025", "DdlMonth", "1", "Button1", "确定"));
            // 确定 redirects to the chosen year and month in the query string. That month's plan is
            // then shown and the current month's are not.
            Assert.EndsWith("/plan/plan_first.aspx?y=2025&m=1", s.Url);
            Assert.Contains("一月的计划", s.Html);
            Assert.DoesNotContain("未完成要事", s.Html);
            // "选择月份" stays on the page
            s.Post(F("__EVENTTARGET", "DdlMonth", "DdlYear", "2020", "DdlMonth", "选择月份"));
            Assert.EndsWith("?y=2025&m=1", s.Url);
            // the title search opens my plans with the text
            s.Get("/plan/plan_first.aspx");
            s.Post(F("txtTitle", "要事", "btnSearch", "搜索"));
            Assert.Contains("/mp/man_plan.aspx?s=", s.Url);
            // (Mono writes the text into Location unencoded: browsers read it as UTF-8, this client does not)
            s.Get("/mp/man_plan.aspx?s=" + Uri.EscapeDataString("要事"));
            // Columns are name, state and importance: percent 0 reads 未完成 and status 1 reads 重要.
            // The finished plan does not match the search text.
            Assert.Contains("<td>未完成要事</td><td>未完成</td><td>重要</td>", s.Html);
            Assert.DoesNotContain("已完成常事", s.Html);
        }

        [Fact]
        public void MyPlansListSearchesAndDeletesTickedRows()
        {
            int u = Db.NewUser("计划用户");
            int keep = NewPlan(u, "保留的计划"), drop = NewPlan(u, "要删的计划", done: 1);
            Site s = LoggedIn(u);
            s.Get("/mp/man_plan.aspx");
            Assert.Contains("共2条", s.Html);
            Assert.Contains("<td>要删的计划</td><td>完成</td><td>一般</td>", s.Html);
            // Checkbox names are generated, so the one in the row holding the plan to delete is
            // found in the HTML by a regex.
            s.Post(F(Regex.Match(s.Html, "name=\"([^\"]*CheckRow)\" /></td><td>要删的计划").Groups[1].Value, "on", "Button2", "删除"));
            Assert.Null(Db.Scalar("SELECT PlanID FROM oaPlan WHERE PlanID=" + drop));
            Assert.NotNull(Db.Scalar("SELECT PlanID FROM oaPlan WHERE PlanID=" + keep));
            Assert.Contains("共1条", s.Html);
            // a search that finds nothing hides the delete button
            s.Post(F("txtTitle", "没有这个", "btnSearch", "搜索"));
            Assert.Contains("没有计划", s.Html);
            Assert.DoesNotContain("name=\"Button2\"", s.Html);
            s.Post(F("Button3", "返回日历"));
            Assert.EndsWith("/plan/plan_first.aspx", s.Url);
        }

        [Fact]
        public void PlanSearchFiltersByNameTypeAndPeople()
        {
            int u = Db.NewUser("负责人甲");
            string name = Db.Unique("查询计划");
            NewPlan(u, name, type: 2, creater: "王创建");
            Site s = Site.LoggedIn();
            s.Get("/plan/view_plan.aspx");
            Assert.Contains("<td>" + name + "</td>", s.Html);
            // The manager's name is offered as an option in the people filter.
            Assert.Contains("<option value=\"负责人甲\">", s.Html);
            s.Post(F("txtPlanname", name, "txtPlantype", "2", "txtCreater", "王创建", "txtAuthor", "负责人甲", "txtBegindate", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), "btnSearch", "查询"));
            Assert.Contains("<td>" + name + "</td>", s.Html);
            // Same name but another type finds nothing.
            s.Post(F("txtPlanname", name, "txtPlantype", "1", "btnSearch", "查询"));
            Assert.Contains("没有计划", s.Html);
            // paging keeps the search
            NewPlan(u, name + "外");
            for (int i = 0; i < 15; i++) NewPlan(u, name);
            var q = F("txtPlanname", name, "txtPlantype", "0", "txtCreater", "", "txtAuthor", "", "txtBegindate", "", "btnSearch", "查询");
            s.Post(q);
            q.Remove("btnSearch");
            // The paging postback resends the search fields without the button. Exactly one
            // exact-name row is expected on page 2, which shows the filter was kept.
            q["__EVENTTARGET"] = "PlanManage";
            q["__EVENTARGUMENT"] = "Page$2";
            s.Post(q);
            Assert.Single(Regex.Matches(s.Html, "<td>" + name + "</td>"));
        }

        [Fact]
        public void PlanScopeSavesTheUnitsTickedForAUser()
        {
            int u = Db.NewUser("范围用户"), v = Db.NewUser("范&围");
            Site s = Site.LoggedIn();
            s.Get("/PermitManage/PlanConfig.aspx");
            // Changing the scope type before a user is chosen is refused with an alert.
            s.Post(F("__EVENTTARGET", "SelPart", "SelPart", "1"));
            Assert.Contains("alert('请先选择要操作的用户')", s.Html);
            // Cascading dropdown values are posted in id:::text form: company, department, then
            // user.
            var user = F("DdlCompy$cdd", "1:::总公司", "DdlDept$cdd", "1:::办公室", "DropDownList3$cdd", u + ":::范围用户");
            user["__EVENTTARGET"] = "SelPart";
            user["SelPart"] = "3";
            s.Post(user);
            user.Remove("__EVENTTARGET");
            user["DropDownList1$cdd"] = "1:::总公司";
            user["DropDownList2$cdd"] = "1:::办公室";
            user["Button1"] = "列出";
            s.Post(user);
            // 列出 puts the scope type, department and user into the address.
            Assert.Contains("type=3&deptid=1&userid=" + u, s.Url);
            Assert.Contains("范围用户 可查看的员工工作计划", s.Html);
            Assert.Contains("value=\"" + u + "\">范围用户</li>", s.Html);
            // User names in the list are HTML-encoded.
            Assert.Contains("value=\"" + v + "\">范&amp;围</li>", s.Html);
            // 保存权限 (savechk) adds the ticked ids to the address
            s.Get(s.Url + "&userper=1," + u + ",");
            // The ticked ids are stored as posted, comma list included, in ctluser for the user,
            // and come back ticked.
            Assert.Equal("1," + u + ",", Db.Scalar("SELECT ctluser FROM oaPlanView WHERE userid=" + u));
            Assert.Contains("checked name=\"chkpermit\"  value=\"" + u + "\"", s.Html);
            // company scope: the list stays after saving
            s.Get("/PermitManage/PlanConfig.aspx?type=1&cpyid=0&userid=" + u + "&userper=1,");
            Assert.Equal("1,", Db.Scalar("SELECT ctlcpy FROM oaPlanView WHERE userid=" + u));
            Assert.Contains("checked name=\"chkpermit\"  value=\"1\">总公司", s.Html);
        }

        [Fact]
        public void ReportReaderSeesTheReportAndReplies()
        {
            int author = Db.NewUser("报告作者"), reader = Db.NewUser("报告读者"), other = Db.NewUser("旁人", Db.NewDept());
            int nid = NewReport(author, reader.ToString(), "给读者的日报");
            Site s = LoggedIn(reader);
            s.Get("/reports/read.aspx?nid=" + nid);
            Assert.Contains("<span id=\"subject\">给读者的日报</span>", s.Html);
            Assert.Contains("<span id=\"author\">报告作者</span>", s.Html);
            s.Post(F("txtContent", "已阅，同意", "btnComment", "回复"));
            Assert.Contains("alert('回复成功添加');window.location.href='read.aspx?nid=" + nid + "'", s.Html);
            // The reply is stored under the reader. A step row records the report's author.
            Assert.Equal(reader, Convert.ToInt32(Db.Scalar("SELECT CommentUid FROM oaReportComments WHERE ReportID=" + nid)));
            Assert.Equal(author, Convert.ToInt32(Db.Scalar("SELECT ReportAuthorID FROM oaReportStep WHERE ReportID=" + nid)));
            s.Get("/reports/read.aspx?nid=" + nid);
            Assert.Contains("<td>报告读者</td><td>已阅，同意</td>", s.Html);
            // an empty reply says 我知道了; the author sees every reply
            s.Post(F("txtContent", "", "btnComment", "回复"));
            // The author sees the replies, including the empty one shown as 我知道了.
            Assert.Contains("<td>我知道了</td>", LoggedIn(author).Get("/reports/read.aspx?nid=" + nid));
            // A user in another department, who is neither author nor recipient, is refused.
            Assert.Contains("alert('权限错误')", LoggedIn(other).Get("/reports/read.aspx?nid=" + nid));
            // A request without nid reports that the report does not exist.
            Assert.Contains("alert('报告不存在')", s.Get("/reports/read.aspx"));
        }

        [Fact]
        public void ReportEditWritesAndEditsOwnReports()
        {
            Site s = Site.LoggedIn();
            s.Get("/reports/edit.aspx?action=insert");
            string subject = Db.Unique("周报");
            // dnum becomes the report's TypeId, and FromId is the logged-in user 1.
            s.Post(F("dnum", "2", "notify_name", subject, "Content", "本周工作", "InsertButton", "提交"));
            int nid = Convert.ToInt32(Db.Scalar("SELECT ReportId FROM oaReports WHERE FromId=1 AND TypeId=2 AND Subject='" + subject + "'"));
            s.Get("/reports/edit.aspx?action=edit&nid=" + nid);
            // The stored type is handed back to the page script as setSel(2).
            Assert.Contains("setSel(2);", s.Html);
            Assert.Contains(">本周工作</textarea>", s.Html);
            s.Post(F("dnum", "3", "notify_name", subject + "改", "Content", "改为月报", "UpdateButton", "保存"));
            Assert.Contains("alert('报告修改成功')", s.Html);
            DataRow r = new DataAccess().getDataSet("SELECT TypeId, Subject, Content FROM oaReports WHERE ReportId=" + nid).Tables[0].Rows[0];
            // The update changes type, subject and content together.
            Assert.Equal(new object[] { 3, subject + "改", "改为月报" }, r.ItemArray);
            // someone else's report, or no such report, is not opened for editing
            int other = NewReport(Db.NewUser("别人"), "所有员工", "别人的报告");
            Assert.Contains("报告不存在或不是您写的", s.Get("/reports/edit.aspx?action=edit&nid=" + other));
        }

        [Fact]
        public void ReportBoardShowsAndEditsATemplate()
        {
            int nid = Db.Insert("INSERT INTO oaReportBoard (Subject,Content) VALUES ('日报模板','今日工作：')");
            Site s = Site.LoggedIn();
            // The view action renders the template subject as a heading.
            Assert.Contains("<h3>日报模板</h3>", s.Get("/reports/editreportboard.aspx?action=view&nid=" + nid));
            s.Get("/reports/editreportboard.aspx?action=edit&nid=" + nid);
            s.Post(F("Subject", "周报模板", "Content", "本周工作：", "UpdateButton", "保存"));
            Assert.Contains("alert('报告模板修改成功')", s.Html);
            Assert.Equal("周报模板", Db.Scalar("SELECT Subject FROM oaReportBoard WHERE BoardID=" + nid));
            // edit without nid stays a view, and shows no template
            Assert.Contains("模板不存在", s.Get("/reports/editreportboard.aspx?action=edit"));
            Assert.DoesNotContain("UpdateButton", s.Html);
        }

        [Fact]
        public void ReportPermitFollowsAuthorRecipientAllStaffAndRank()
        {
            int dept = Db.NewDept();
            int manager = Db.NewUser("经理", dept), clerk = Db.NewUser("职员", dept), colleague = Db.NewUser("同事", dept), outsider = Db.NewUser("外人");
            // Position code 2 is given to the manager. The colleague report below is expected to
            // be readable by the manager, who is neither its author nor its recipient.
            new DataAccess().UpdateRow("oaptPositionUser", "PositionCode=2 WHERE UserID=" + manager);
            int toColleague = NewReport(clerk, colleague.ToString(), "给同事"), toAll = NewReport(outsider, "所有员工", "给所有人");
            // GetPureReport grants the author, the recipient and the ranked manager of the same
            // department, and refuses a user from another department. A report to 所有员工 is open to
            // anyone.
            Assert.True(new Report().GetPureReport(toColleague, clerk.ToString()));
            Assert.True(new Report().GetPureReport(toColleague, colleague.ToString()));
            Assert.True(new Report().GetPureReport(toColleague, manager.ToString()));
            Assert.False(new Report().GetPureReport(toColleague, outsider.ToString()));
            Assert.True(new Report().GetPureReport(toAll, clerk.ToString()));
            Report r = new Report();
            Assert.True(r.GetPureReport(toColleague, manager.ToString()));
            // A successful check also fills the subject, the author name and the sender id.
            Assert.Equal(new object[] { "给同事", "职员", clerk }, new object[] { r.SubjectAttribute, r.AuthorAttribute, r.FromIDAttribute });
            // a colleague holding no position ranks below everyone; one holding two ranks by the higher
            int unplaced = Db.NewUser("无职位", dept), twoRanks = Db.NewUser("兼职", dept);
            new DataAccess().UpdateRow("DELETE FROM oaptPositionUser WHERE UserID=" + unplaced);
            new DataAccess().UpdateRow("oaptPositionUser", "PositionCode=2 WHERE UserID=" + twoRanks);
            Db.Insert("INSERT INTO oaptPositionUser (UserID,PositionCode) VALUES (" + twoRanks + ",3)");
            // A colleague whose position rows are deleted is refused. The colleague with positions
            // 2 and 3 is allowed, matching the rule that the higher rank counts.
            Assert.Contains("alert('权限错误')", LoggedIn(unplaced).Get("/reports/read.aspx?nid=" + toColleague));
            Assert.Contains("<span id=\"subject\">给同事</span>", LoggedIn(twoRanks).Get("/reports/read.aspx?nid=" + toColleague));
        }
    }
}
