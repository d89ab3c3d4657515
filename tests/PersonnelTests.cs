using System;
using System.Collections.Generic;
using System.Net;
using Xunit;
using ZenviVia.Data;

namespace ZenviVia.Tests
{
    // Part K through HTTP: staff records with photos, job changes, rewards, assessments, contracts, colleague contacts.
    public class PersonnelTests
    {
        /// <summary>
        /// A single department is created once per test-class run, before any test, and given a
        /// unique name so it can be found again by that name.
        /// </summary>
        static int dept;
        static readonly string deptName = Db.Unique("人事部");

        static PersonnelTests()
        {
            new DataAccess().insertRow("oaptDepartment", "DepartmentName,CompanyCode", "'" + deptName + "',1");
            dept = Convert.ToInt32(Db.Scalar("select DepartmentCode from oaptDepartment where DepartmentName='" + deptName + "'"));
        }

        // the company, department and person chosen in the cascading lists, and the button clicked
        static Dictionary<string, string> Pick(int person, string name, string button, string text)
        {
            // Cascading lists post "value:::text". Person 0 posts the prompt with an empty value,
            // which means no person is chosen.
            return new Dictionary<string, string> { { "DdlCompy$cdd", "1:::总公司" }, { "DdlDept$cdd", dept + ":::" + deptName },
                { "DropDownList3$cdd", person == 0 ? ":::请选择人员" : person + ":::" + name }, { button, text } };
        }

        // only the company chosen: the department list shows its prompt, and the emptied person list posts an empty choice
        static Dictionary<string, string> CompanyOnly(string button, string text)
        {
            return new Dictionary<string, string> { { "DdlCompy$cdd", "1:::总公司" }, { "DdlDept$cdd", ":::请选择部门" }, { "DropDownList3$cdd", "" }, { button, text } };
        }

        static string Text(string html)
        {
            // Tags become spaces and whitespace runs collapse, so label/value pairs can be matched
            // across cells. For example, "<td>性别</td><td>女</td>" becomes " 性别 女 ".
            return System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(html, "<[^>]*>", " "), "\\s+", " ");
        }

        static int NewInfo(int user, string name, string itemNo)
        {
            // Looks the record up by ItemNo, so itemNo must be unique.
            new DataAccess().insertRow("oaInformation", "userid,Name,ItemNo,Bumen,zhiwu", user + ",'" + name + "','" + itemNo + "','" + deptName + "','文员'");
            return Convert.ToInt32(Db.Scalar("SELECT InfoID FROM oaInformation WHERE ItemNo='" + itemNo + "'"));
        }

        static int Count(string table, string where)
        {
            // where is inserted as raw SQL.
            return Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM " + table + " WHERE " + where));
        }

        [Fact]
        public void StaffArchiveListsAPersonsRecordAddsAndDeletesTheTickedOne()
        {
            string name = Db.Unique("档");
            int u = Db.NewUser(name, dept);
            string no = Db.Unique("N");
            int id = NewInfo(u, name, no);
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Info/List.aspx");
            // With only the company chosen, the list redirects with from set to the company code,
            // 1.
            s.Post(CompanyOnly("Button2", "查询"));
            Assert.Contains("List.aspx?cpy=1&dept=&u=&from=1", s.Url);
            Assert.Contains(no, s.Html);
            s.Post(Pick(0, "", "Button2", "查询"));
            // the redirect names the department in raw UTF-8, which a browser sends on percent-encoded
            s.Get("/SubModule/Info/List.aspx?cpy=1&dept=" + dept + "&u=&from=" + Uri.EscapeDataString(deptName));
            Assert.Contains(no, s.Html);
            s.Post(Pick(u, name, "Button2", "查询"));
            // With a person chosen, from carries the person's id.
            Assert.Contains("List.aspx?cpy=1&dept=" + dept + "&u=" + u + "&from=" + u, s.Url);
            Assert.Contains("<td>" + no + "</td><td><a href=\"View.aspx?id=" + id + "\">" + name + "</a></td><td>" + deptName + "</td><td>文员</td>", s.Html);
            // The first data row's box, which is the only record for this person.
            s.Post(new Dictionary<string, string> { { "GridView1$ctl02$CheckMeet", "on" }, { "Button1", "删除" } });
            Assert.Equal(0, Count("oaInformation", "InfoID=" + id));
            s.Post(Pick(u, name, "btnAdd", "添加档案"));
            // Adding from the list opens a new record for the chosen person.
            Assert.EndsWith("New.aspx?theuid=" + u, s.Url);
        }

        [Fact]
        public void RecordIsAddedWithAPhotoThenShownAndTheBytesComeBack()
        {
            string name = Db.Unique("照");
            int u = Db.NewUser(name, dept);
            // The fixed seed makes the photo bytes the same on every run.
            byte[] photo = new byte[70000];
            new Random(7).NextBytes(photo);
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Info/New.aspx?theuid=" + u);
            Assert.Contains(">" + name + "</span>", s.Html);
            var form = new Dictionary<string, string> { { "DdlCompy$cdd", "1:::总公司" }, { "DdlDept$cdd", dept + ":::" + deptName }, { "Sex", "女" },
                { "hunyin", "已婚" }, { "ItemNo", "P-1" }, { "Birthday", "1990-02-03" }, { "zhiwu", "会计" }, { "experience", "五年" }, { "InsertButton", "保存" } };
            s.PostFile(form, "FileUpload1", "me.jpg", photo);
            // A successful save answers with a script redirect to the list.
            Assert.StartsWith("<script type='text/javascript'>window.location.href='List.aspx';</script>", s.Html);
            // The save must stamp addtime and take Bumen from the chosen department.
            int id = Convert.ToInt32(Db.Scalar("SELECT InfoID FROM oaInformation WHERE userid=" + u + " AND Name='" + name + "' AND Sex='女' AND hunyin='已婚' AND Bumen='" + deptName + "' AND addtime IS NOT NULL"));
            // The picture page needs the session cookie. The bytes served must equal the upload
            // exactly.
            Assert.Equal(photo, new WebClient { Headers = { [HttpRequestHeader.Cookie] = s.Cookies.GetCookieHeader(new Uri(Site.Root)) } }.DownloadData(Site.Root + "/SubModule/Info/ShowPicture.aspx?id=" + id));

            string view = Text(s.Get("/SubModule/Info/View.aspx?id=" + id));
            Assert.Contains("性别 女 婚姻 已婚 部门 " + deptName + " 编号 P-1", view);
            Assert.Contains("职务 会计", view);
            Assert.Contains("出生日期 1990-02-03", view);
            Assert.Contains("<img src=\"ShowPicture.aspx?id=" + id + "\"", s.Html);
            // a second add for the same person opens the record to edit
            s.Get("/SubModule/Info/New.aspx?theuid=" + u);
            Assert.EndsWith("New.aspx?id=" + id, s.Url);
        }

        [Fact]
        public void RecordIsEditedKeepingOrReplacingThePhoto()
        {
            string name = Db.Unique("改");
            int u = Db.NewUser(name, dept);
            int id = NewInfo(u, name, Db.Unique("E"));
            // Presets a two-byte photo so the edit below can show it is kept.
            new DataAccess().UpdateRow("oaInformation", "Sex='男', hunyin='未婚', imgdata=0x0102 WHERE InfoID=" + id);
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Info/New.aspx?id=" + id);
            Assert.Contains("value=\"文员\" name=\"FormViewInformation$zhiwu\"", s.Html);
            // An empty file input keeps the stored photo, and an empty Birthday is stored as NULL.
            s.PostFile(new Dictionary<string, string> { { "zhiwu", "主管" }, { "Birthday", "" }, { "UpdateButton", "保存" } }, "FileUpload1", "", new byte[0]);
            Assert.StartsWith("<script type='text/javascript'>window.location.href='View.aspx?id=" + id + "';</script>", s.Html);
            Assert.Equal("主管", Db.Scalar("SELECT zhiwu FROM oaInformation WHERE InfoID=" + id));
            Assert.Equal(DBNull.Value, Db.Scalar("SELECT Birthday FROM oaInformation WHERE InfoID=" + id));
            Assert.Equal(new byte[] { 1, 2 }, (byte[])Db.Scalar("SELECT imgdata FROM oaInformation WHERE InfoID=" + id));

            s.Get("/SubModule/Info/New.aspx?id=" + id);
            // Posting only the button with a new file replaces the photo and leaves zhiwu
            // unchanged.
            s.PostFile(new Dictionary<string, string> { { "UpdateButton", "保存" } }, "FileUpload1", "new.png", new byte[] { 9, 8, 7 });
            Assert.Equal(new byte[] { 9, 8, 7 }, (byte[])Db.Scalar("SELECT imgdata FROM oaInformation WHERE InfoID=" + id));
            Assert.Equal("主管", Db.Scalar("SELECT zhiwu FROM oaInformation WHERE InfoID=" + id));
        }

        [Fact]
        public void RecordPagesReportMissingDepartmentParametersAndRecords()
        {
            string name = Db.Unique("错");
            int u = Db.NewUser(name, dept);
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Info/New.aspx?theuid=" + u);
            // Choosing the department prompt is refused with an alert and a step back, and no
            // record is written.
            s.PostFile(new Dictionary<string, string> { { "DdlCompy$cdd", "1:::总公司" }, { "DdlDept$cdd", ":::请选择部门" }, { "InsertButton", "保存" } }, "FileUpload1", "", new byte[0]);
            Assert.Equal("<script type='text/javascript'>alert('请选择部门');window.history.go(-1);</script>", s.Html);
            Assert.Equal(0, Count("oaInformation", "userid=" + u));
            // New.aspx with neither theuid nor id reports a parameter error.
            Assert.Contains("alert('参数错误!')", s.Get("/SubModule/Info/New.aspx"));
            Assert.Contains("没有这份档案", s.Get("/SubModule/Info/View.aspx?id=abc"));
            // An id with no record returns an empty body.
            Assert.Empty(new WebClient { Headers = { [HttpRequestHeader.Cookie] = s.Cookies.GetCookieHeader(new Uri(Site.Root)) } }.DownloadData(Site.Root + "/SubModule/Info/ShowPicture.aspx?id=0"));
        }

        [Fact]
        public void JobChangeIsAddedFromTheListEditedListedAndDeleted()
        {
            string name = Db.Unique("调");
            int u = Db.NewUser(name, dept);
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Info/JobChanginf.aspx");
            s.Post(Pick(u, name, "btnAdd", "添加"));
            Assert.EndsWith("AddChangeJob.aspx?theuid=" + u, s.Url);
            Assert.Contains("增加" + name + "的职位变动信息", s.Html);
            s.Post(new Dictionary<string, string> { { "oldjob", "出纳" }, { "changjob", "会计" }, { "changdate", "2026-03-04" }, { "InsertButton", "保存" } });
            Assert.EndsWith("JobChanginf.aspx?theuid=" + u, s.Url);
            Assert.Contains("原职位 出纳 新职位 会计 变动日期 2026-03-04", Text(s.Html));
            // The recorder's name is stamped on insert. The id is taken from there for the edit
            // and delete steps.
            int id = Convert.ToInt32(Db.Scalar("SELECT id FROM oaChangjob WHERE userid=" + u + " AND recusername='管理员'"));

            s.Get("/SubModule/Info/AddChangeJob.aspx?theuid=" + u);
            // A second add for the same person opens that person's existing job change to edit.
            Assert.EndsWith("AddChangeJob.aspx?id=" + id, s.Url);
            s.Post(new Dictionary<string, string> { { "changjob", "财务主管" }, { "UpdateButton", "保存" } });
            Assert.EndsWith("JobChanginf.aspx?theuid=" + u, s.Url);
            // An update must stamp updateusername and updatetime.
            Assert.Equal(1, Count("oaChangjob", "id=" + id + " AND changjob='财务主管' AND updateusername='管理员' AND updatetime IS NOT NULL"));

            s.Get("/SubModule/Info/JobChanginf.aspx");
            s.Post(CompanyOnly("btnSearch", "查询"));
            Assert.Contains("JobChanginf.aspx?cpy=1&dept=&u=&from=1", s.Url);
            Assert.Contains("<td>" + id + "</td>", s.Html);
            s.Post(Pick(0, "", "btnSearch", "查询"));
            // With a department chosen but no person, from carries the department code.
            Assert.Contains("&from=" + dept, s.Url);
            Assert.Contains("<td>" + id + "</td><td><a href=\"JobChanginf.aspx?theuid=" + u + "\">" + name + "</a></td><td>出纳</td><td>财务主管</td><td>2026-03-04</td>", s.Html);
            s.Post(new Dictionary<string, string> { { "GridView1$ctl02$CheckMeet", "on" }, { "BtnDel", "删除" } });
            Assert.Equal(0, Count("oaChangjob", "id=" + id));

            // A row inserted directly checks the delete path reached through action=del.
            new DataAccess().insertRow("oaChangjob", "userid,oldjob,changjob", u + ",'a','b'");
            Assert.Contains("alert('删除成功')", s.Get("/SubModule/Info/AddChangeJob.aspx?id=" + Db.Scalar("SELECT id FROM oaChangjob WHERE userid=" + u) + "&action=del"));
            Assert.Equal(0, Count("oaChangjob", "userid=" + u));
        }

        [Fact]
        public void RewardsAndPunishmentsListByPersonAndDeleteTheTickedOne()
        {
            string name = Db.Unique("奖");
            int u = Db.NewUser(name, dept);
            new DataAccess().insertRow("oaRewpuninf", "userid,rewpunname,rewpuntype,rewpundate", u + ",'年度优秀','奖励','2026-01-10'");
            string away = Db.Unique("外司表彰");
            // This department belongs to another company code, so its rewards must stay out of the
            // company 1 list below.
            int o = Db.NewUser("外司人", Db.Insert("INSERT INTO oaptDepartment (DepartmentName,CompanyCode) VALUES ('外司部',999999)"));
            new DataAccess().insertRow("oaRewpuninf", "userid,rewpunname", o + ",'" + away + "'");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Info/Rewpubinf.aspx?theuid=" + u);
            Assert.Contains("姓名 " + name + " 奖惩名称 年度优秀 类别 奖励 日期 2026-01-10", Text(s.Html));
            s.Get("/SubModule/Info/Rewpubinf.aspx");
            s.Post(CompanyOnly("btnSearch", "查询"));
            Assert.Contains("Rewpubinf.aspx?cpy=1&dept=&u=&from=1", s.Url);
            Assert.Contains("<td>年度优秀</td>", s.Html);
            Assert.DoesNotContain(away, s.Html);
            s.Post(Pick(u, name, "btnSearch", "查询"));
            Assert.Contains("<td>年度优秀</td><td>奖励</td><td>2026-01-10</td>", s.Html);
            s.Post(new Dictionary<string, string> { { "GridView1$ctl02$CheckMeet", "on" }, { "BtnDel", "删除" } });
            Assert.Equal(0, Count("oaRewpuninf", "userid=" + u));
            // An emptied list shows 没有记录.
            Assert.Contains("没有记录", s.Html);
        }

        [Fact]
        public void AssessmentIsAddedEditedAndDeleted()
        {
            string name = Db.Unique("考");
            int u = Db.NewUser(name, dept);
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Info/Rewpubinf.aspx");
            s.Post(Pick(u, name, "btnAdd", "添加")); // sets the person's name for the assessment page
            s.Get("/SubModule/Info/Addcheckinf.aspx?theuid=" + u);
            Assert.Contains("增加" + name + "的考核档案", s.Html);
            s.Post(new Dictionary<string, string> { { "checkname", "季度考核" }, { "checkresult", "优" }, { "checkdate", "2026-04-01" }, { "InsertButton", "保存" } });
            Assert.Contains("Checkinf.aspx?theuid=" + u, s.Url);
            int id = Convert.ToInt32(Db.Scalar("SELECT id FROM oaCheckinf WHERE userid=" + u + " AND recname='管理员' AND checkresult='优'"));

            s.Get("/SubModule/Info/Addcheckinf.aspx?theuid=" + u);
            // As with job changes, a second add for the same person opens the existing assessment.
            Assert.EndsWith("Addcheckinf.aspx?id=" + id, s.Url);
            Assert.Contains("value=\"2026-04-01\"", s.Html);
            s.Post(new Dictionary<string, string> { { "checkresult", "良" }, { "UpdateButton", "保存" } });
            // An update must stamp updatename and updatedate.
            Assert.Equal(1, Count("oaCheckinf", "id=" + id + " AND checkresult='良' AND updatename='管理员' AND updatedate IS NOT NULL"));
            Assert.Contains("alert('删除成功')", s.Get("/SubModule/Info/Addcheckinf.aspx?id=" + id + "&action=del"));
            Assert.Equal(0, Count("oaCheckinf", "id=" + id));
        }

        [Fact]
        public void ContractPageShowsTheNewestContract()
        {
            string name = Db.Unique("合");
            int u = Db.NewUser(name, dept);
            string no = Db.Unique("HT");
            new DataAccess().insertRow("oaContract", "UserID,ContractNo,ContractType,BeginDate,EndDate,Remarks", u + ",'" + no + "','固定期限','2026-01-01','2028-12-31','三年'");
            string page = Text(Site.LoggedIn().Get("/HumanResource/contract_view.aspx"));
            // The contract page joins in the employee's name.
            Assert.Contains("合同编号 " + no + " 员工 " + name + " 合同类型 固定期限 开始日期 2026-01-01 结束日期 2028-12-31 备注 三年", page);
        }

        [Fact]
        public void ColleagueIsAddedEditedWithItsListsPresetViewedAndDeleted()
        {
            string name = Db.Unique("同事");
            Site s = Site.LoggedIn();
            s.Get("/contact_editcolleague.aspx?action=insert");
            s.Post(new Dictionary<string, string> { { "UserName", name }, { "UserCompany$cdd", "1:::总公司" }, { "UserDeptCode$cdd", "1:::办公室" },
                { "UserMinistration", "3" }, { "UserMobile", "13722222222" }, { "InsertButton", "保存" } });
            int cid = Convert.ToInt32(Db.Scalar("SELECT ContactID FROM oaColleagueContacts WHERE UserName='" + name + "' AND AddUser=1 AND UserCompany='1' AND UserDeptCode='1' AND UserMinistration='3'"));

            s.Get("/contact_editcolleague.aspx?action=edit&cid=" + cid);
            // The edit page presets each cascading list through a script call that passes the
            // stored value.
            Assert.Contains("'FormView1$UserCompany$cdd','1');", s.Html);
            Assert.Contains("'FormView1$UserDeptCode$cdd','1');", s.Html);
            // UserMinistration 3 is shown as 员工, and 2 is shown as 经理 after the update.
            Assert.Contains("<option selected=\"selected\" value=\"3\">员工</option>", s.Html);
            s.Post(new Dictionary<string, string> { { "UserCompany$cdd", "1:::总公司" }, { "UserDeptCode$cdd", dept + ":::" + deptName },
                { "UserMinistration", "2" }, { "UserTel", "010-1" }, { "UpdateButton", "保存" } });
            // After the update the page shows the record, with the new department, the changed
            // phone and the mobile kept from the insert.
            Assert.Contains("姓名 " + name + " 公司 总公司 部门 " + deptName + " 职位 经理 手机 13722222222 电话 010-1", Text(s.Html));
            Assert.Contains("部门 " + deptName, Text(s.Get("/contact_editcolleague.aspx?action=view&cid=" + cid)));
            // a bad id opens no record and presets nothing
            Assert.Contains("没有这条通讯录", s.Get("/contact_editcolleague.aspx?action=edit&cid=abc"));
            Assert.Contains("alert('删除成功!');window.close();", s.Get("/contact_editcolleague.aspx?action=del&cid=" + cid));
            Assert.Equal(0, Count("oaColleagueContacts", "ContactID=" + cid));
        }
    }
}
