/*
 * Drives the document pages over HTTP. NewDoc writes a document with a sender step and a receiver
 * step straight into the tables. Tests then log in as sender or receiver and check the received
 * list's paging and searches, docview's access rule, and its reply, acknowledge and forward
 * buttons. They also cover the two bulk pages that generate notify and document steps. Results are
 * read from the returned HTML and alert scripts, and from counts of oaDocumentStep, oaComments and
 * oaNotifyStep rows filtered by each test's own users.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using ZenviVia.Data;
using ZenviVia.Documents;
using ZenviVia.Role;

namespace ZenviVia.Tests
{
    // Part D through HTTP: the received list, docview (view, reply, acknowledge, forward), Desktop1 and Transformer.
    public class DocumentTests
    {
        /// <summary>A document from one user to another: the sender's step and the receiver's step (returned).</summary>
        static int NewDoc(int from, int to, string subject, DateTime time, int meeting = 0)
        {
            // ToIDS holds the receiver id as text and IsMeeting comes from the caller; meeting=1
            // is what the dtype=meet list picks out.
            int doc = Db.Insert("INSERT INTO oaDocuments (FromID,ToIDS,Subject,Content,SendTime,DocumentType,IsMeeting) VALUES (" + from + ",'" + to + "','" + subject + "','正文:" + subject + "','" + D(time) + "',0," + meeting + ")");
            // The sender's step has StepType 1 and the receiver's StepType 0; both are IsKill=1
            // and use the send time for begin and end.
            Db.Insert("INSERT INTO oaDocumentStep (DocumentID,UserID,SenderID,BeginTime,EndTime,IsKill,StepType) VALUES (" + doc + "," + from + "," + from + ",'" + D(time) + "','" + D(time) + "',1,1)");
            // Returns the receiver's step id, the one passed as docview.aspx?id=.
            return Db.Insert("INSERT INTO oaDocumentStep (DocumentID,UserID,SenderID,BeginTime,EndTime,IsKill,StepType) VALUES (" + doc + "," + to + "," + from + ",'" + D(time) + "','" + D(time) + "',1,0)");
        }

        static string D(DateTime t)
        {
            // Formats times for SQL literals, e.g. 09:00:00 on the 15th of March becomes
            // yyyy-03-15 09:00:00.
            return t.ToString("yyyy-MM-dd HH:mm:ss");
        }

        static Site Login(int user)
        {
            // Every document test logs in with the permit string "200,".
            return Site.LoggedIn(user, "200,");
        }

        static object Step(int id, string column)
        {
            return Db.Scalar("SELECT " + column + " FROM oaDocumentStep WHERE DocumentStepID=" + id);
        }

        /// <summary>
        /// Unique id of the pager; posting it as __EVENTTARGET with a page number as the argument
        /// reaches AspNetPager.RaisePostBackEvent.
        /// </summary>
        const string Pager = "ctl00$ContentPlaceHolder1$AspNetPager1";

        [Fact]
        public void ReceivedListIsPagedAndSearchedByMonthAndTitle()
        {
            int sender = Db.NewUser("王发文"), me = Db.NewUser("赵收文");
            // Fifteen documents a minute apart, plus last year's and one meeting document, give 17
            // rows; 15 links on page 1 and (17+14)/15 = 2 pages, as AspNetPager.PageCount
            // computes.
            for (int i = 0; i < 15; i++) NewDoc(sender, me, "例行公文" + i, DateTime.Now.AddMinutes(-i));
            NewDoc(sender, me, "去年的总结", new DateTime(DateTime.Now.Year - 1, 3, 15, 9, 0, 0));
            NewDoc(sender, me, "季度会议纪要", DateTime.Now, 1);
            Site s = Login(me);
            s.Get("/document/receive_docs.aspx");
            // This text comes from AspNetPager.RenderContents: the record count, then the current
            // page over the page count.
            Assert.Contains("共17条 第1/2页", s.Html);
            Assert.Contains(Db.UserName(sender), s.Html);
            Assert.Contains("<font color=blue>未读</font>", s.Html);
            Assert.Contains("view_pop_first_time.aspx?id=", s.Html);
            Assert.Equal(15, Regex.Matches(s.Html, "view_pop_first_time").Count);
            // Argument 2 sets CurrentPageIndex through RaisePostBackEvent, which clamps it between
            // 1 and PageCount.
            s.Post(new Dictionary<string, string> { { "__EVENTTARGET", Pager }, { "__EVENTARGUMENT", "2" } });
            Assert.Contains("第2/2页", s.Html);
            Assert.Equal(2, Regex.Matches(s.Html, "view_pop_first_time").Count);

            // A month search for March of last year should find only the document dated the 15th
            // of that month.
            s.Post(new Dictionary<string, string> { { "DdlYear", (DateTime.Now.Year - 1).ToString() }, { "DdlMonth", "3" }, { "btnSearchByDate", "按月查询" } });
            Assert.Contains("共1条", s.Html);
            Assert.Contains("去年的总结", s.Html);
            // The title search also posts the current year and month, and matches part of a title.
            s.Post(new Dictionary<string, string> { { "DdlYear", DateTime.Now.Year.ToString() }, { "DdlMonth", DateTime.Now.Month.ToString() }, { "txtSltTitle", "会议" }, { "btnSearchBySubject", "按标题查询" } });
            Assert.Contains("共1条", s.Html);
            Assert.Contains("季度会议纪要", s.Html);

            // dtype=meet switches to meeting documents, leaving only the one made with
            // IsMeeting=1.
            s.Get("/document/receive_docs.aspx?dtype=meet");
            Assert.Contains("已接收公文_会议记录", s.Html);
            Assert.Contains("共1条", s.Html);
        }

        [Fact]
        public void DocviewShowsTheStepToItsSenderAndRefusesOthers()
        {
            int sender = Db.NewUser("钱发文"), to = Db.NewUser("孙收文");
            int step = NewDoc(sender, to, "安全检查通知", DateTime.Now);
            Site s = Login(sender);
            // The sender opens the receiver's step, which must show the subject, content, sender
            // and department, the forward and reply buttons, no replies yet, and a script that
            // hides the proposal element.
            s.Get("/document/docview.aspx?id=" + step);
            Assert.Contains("安全检查通知", s.Html);
            Assert.Contains("正文:安全检查通知", s.Html);
            Assert.Contains("【发送者：" + Db.UserName(sender) + "】", s.Html);
            Assert.Contains("【发送者部门：办公室】", s.Html);
            Assert.Contains("value=\"转发\"", s.Html);
            Assert.Contains("value=\"再次回复\"", s.Html);
            Assert.Contains("暂无回复", s.Html);
            Assert.Contains("document.getElementById('proposal').style.display='none'", s.Html);
            // the receiver and a bad id: only the sender (or the administrator) may look
            Assert.Contains("您没有查看此公文的权限!", Login(to).Get("/document/docview.aspx?id=" + step));
            // An id with no step gets the same refusal as a user without rights.
            Assert.Contains("您没有查看此公文的权限!", s.Get("/document/docview.aspx?id=99999999"));
        }

        [Fact]
        public void ForwardedRepliesShowInTheContentWithTheirType()
        {
            int sender = Db.NewUser("李转发"), to = Db.NewUser("周回复");
            int step = NewDoc(sender, to, "带回复的公文<A&B>", DateTime.Now);
            // The receiver replies on the step, and that comment's id is then written twice into
            // OriginalStepCmtIDS, the field this test expects docview to show forwarded replies
            // from.
            new Comment().AddNewComment("RE:带回复的公文", "已阅,<同意>", DateTime.Now, DateTime.Now, to, step, 0, 0, 0, 0, to);
            object cid = Db.Scalar("SELECT CommentID FROM oaComments WHERE MainID=" + step);
            SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, "UPDATE oaDocumentStep SET OriginalStepCmtIDS='" + cid + "," + cid + "' WHERE DocumentStepID=" + step);
            string html = Login(sender).Get("/document/docview.aspx?id=" + step);
            Assert.Contains("[回复人：周回复]", html);
            // The reply and the subject must come back HTML-encoded, with <, > and & as entities
            // and no raw tag text; a non-breaking space follows the subject.
            Assert.Contains("已阅,&lt;同意&gt;", html);
            Assert.DoesNotContain("<同意>", html);
            Assert.Contains("带回复的公文&lt;A&amp;B&gt;&nbsp;", html);
        }

        [Fact]
        public void ReplyAddsAReTitledCommentAndMarksTheStepRead()
        {
            int sender = Db.NewUser("吴发文"), to = Db.NewUser("郑收文");
            int step = NewDoc(sender, to, "放假安排", DateTime.Now);
            Site s = Login(sender);
            s.Get("/document/docview.aspx?id=" + step);
            // An empty reply is stored with the default text 我知道了, and the page answers with a
            // script that closes the window.
            s.Post(new Dictionary<string, string> { { "txtContent", "" }, { "btnComment", "再次回复" } });
            Assert.Contains("<script type='text/javascript'>window.close();</script>", s.Html);
            Assert.Equal("我知道了", Db.Scalar("SELECT CommentContent FROM oaComments WHERE CommentType=0 AND MainID=" + step));
            Assert.Equal("RE:放假安排", Db.Scalar("SELECT CommentTitle FROM oaComments WHERE MainID=" + step));
            // Replying also sets the step's StepStatus to 1.
            Assert.Equal(1, Convert.ToInt32(Step(step, "StepStatus")));
            s.Get("/document/docview.aspx?id=" + step);
            // A second reply adds a second type-0 comment instead of replacing the first, and its
            // text is shown encoded on the next view.
            s.Post(new Dictionary<string, string> { { "txtContent", "收到,按时安排 A&B" }, { "btnComment", "再次回复" } });
            Assert.Contains("收到,按时安排 A&amp;B", s.Get("/document/docview.aspx?id=" + step));
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM oaComments WHERE CommentType=0 AND MainID=" + step)));
            // another user without an id sees none of it
            Assert.DoesNotContain("收到,按时安排", Login(to).Get("/document/docview.aspx"));
        }

        [Fact]
        public void AcknowledgeMarksTheStepRead()
        {
            int sender = Db.NewUser("冯发文"), to = Db.NewUser("陈收文");
            int step = NewDoc(sender, to, "请阅知", DateTime.Now);
            Site s = Login(sender);
            s.Get("/document/docview.aspx?id=" + step);
            // The 已阅 button only marks the step read; the receiver's list then shows the read
            // label.
            s.Post(new Dictionary<string, string> { { "btnKnowed", "已阅" } });
            Assert.Contains("window.close();", s.Html);
            Assert.Equal(1, Convert.ToInt32(Step(step, "StepStatus")));
            Assert.Contains("已读", Login(to).Get("/document/receive_docs.aspx"));
        }

        [Fact]
        public void ForwardMakesStepsForPeopleAndDepartmentsWithTheNote()
        {
            int dept = Db.NewDept();
            int a = Db.NewUser("甲成员", dept), b = Db.NewUser("乙成员", dept), person = Db.NewUser("丙个人");
            // a company of one department with one user; a user of the department whose code is the company's number
            int comDept = Db.Insert("INSERT INTO oaptDepartment (DepartmentName,CompanyCode) VALUES ('" + Db.Unique("公司部") + "',0)");
            int company; // numbered as neither department of the test, else the stranger would belong to one of them
            // Companies are inserted again until the new number equals neither department code;
            // each attempt gets a new name from Db.Unique.
            do company = Db.Insert("INSERT INTO oaptCompany (CompanyName,Sor) VALUES ('" + Db.Unique("转发公司") + "',0)"); while (company == dept || company == comDept);
            // Moves comDept into the new company, so e belongs to it through the department's
            // CompanyCode.
            new DataAccess().UpdateRow("oaptDepartment", "CompanyCode=" + company + " WHERE DepartmentCode=" + comDept);
            int e = Db.NewUser("戊公司员", comDept);
            // The second argument of NewUser is a department code, so stranger's department code
            // merely equals the company's number.
            int stranger = Db.NewUser("己同号部门", company);
            int sender = Db.NewUser("褚转发");
            int step = NewDoc(sender, Db.NewUser("卫收文"), "转发测试公文", DateTime.Now);
            Site s = Login(sender);
            s.Get("/document/docview.aspx?id=" + step);
            // ToIDS mixes a user id, "dep" followed by a department code, and "com" followed by a
            // company code; the note goes in txtContent.
            s.Post(new Dictionary<string, string> { { "ToIDS", person + ",dep" + dept + ",com" + company }, { "txtContent", "请各位阅处" }, { "btnRevert", "转发" } });
            Assert.Contains("alert('公文转发成功')", s.Html);
            int doc = Convert.ToInt32(Step(step, "DocumentID"));
            // Shared filter for the forwarded steps: this document, RevertClass 1, sent by the
            // forwarder; each assertion appends its own conditions.
            string q = "SELECT COUNT(*) FROM oaDocumentStep WHERE DocumentID=" + doc + " AND RevertClass=1 AND SenderID=" + sender + " AND ";
            // The single person gets one live step (IsKill 0, DeptType 0) that points back to the
            // original step.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar(q + "StepType=0 AND IsKill=0 AND DeptType=0 AND UserID=" + person + " AND OriginalStepID=" + step)));
            // A department target gets a head step with DeptType 2 whose ConversationID is its own
            // id and whose ToIDS lists the members, here a,b.
            object head = Db.Scalar("SELECT DocumentStepID FROM oaDocumentStep WHERE DocumentID=" + doc + " AND DeptType=2 AND DeptID=" + dept);
            Assert.Equal(head, Step(Convert.ToInt32(head), "ConversationID"));
            Assert.Equal(a + "," + b, Step(Convert.ToInt32(head), "ToIDS"));
            // The two members get steps with IsKill=1, grouped under the head's ConversationID.
            Assert.Equal(2, Convert.ToInt32(Db.Scalar(q + "StepType=0 AND IsKill=1 AND ConversationID=" + head)));
            // The company gets a DeptType 1 head listing only e, and stranger gets no step, so
            // company membership follows the department's CompanyCode.
            object comHead = Db.Scalar("SELECT DocumentStepID FROM oaDocumentStep WHERE DocumentID=" + doc + " AND DeptType=1 AND DeptID=" + company);
            Assert.Equal(e.ToString(), Step(Convert.ToInt32(comHead), "ToIDS"));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar(q + "IsKill=1 AND UserID=" + e + " AND ConversationID=" + comHead)));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar(q + "UserID=" + stranger)));
            // Three type-1 comments carry the note, as many as the targets in ToIDS.
            Assert.Equal(3, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM oaComments WHERE CommentType=1 AND CommentContent='请各位阅处' AND CommentUser=" + sender)));
            Assert.Contains("转发测试公文", Login(a).Get("/document/receive_docs.aspx"));
            // A department member sees the document in the received list, and the note appears
            // when the head step is viewed.
            Assert.Contains("<td>请各位阅处</td>", s.Get("/document/docview.aspx?id=" + head));
        }

        [Fact]
        public void ForwardWithSmsCompletesButReportsTheRefusedModem()
        {
            int person = Db.NewUser("蒋手机"), sender = Db.NewUser("沈转发");
            // A contact row gives the person a mobile number for the SMS option.
            Db.Insert("INSERT INTO oaColleagueContacts (UserID,UserName,UserMobile) VALUES ('" + person + "','蒋手机','13800138000')");
            int step = NewDoc(sender, Db.NewUser("韩收文"), "短信转发公文", DateTime.Now);
            Site s = Login(sender);
            s.Get("/document/docview.aspx?id=" + step);
            // chkIsSMS also asks for a text message; the page reports failure, yet the step is
            // written with SMSCount 1.
            s.Post(new Dictionary<string, string> { { "ToIDS", person.ToString() }, { "txtContent", "" }, { "chkIsSMS", "on" }, { "btnRevert", "转发" } });
            Assert.Contains("alert('公文转发失败')", s.Html);
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT SMSCount FROM oaDocumentStep WHERE UserID=" + person + " AND SenderID=" + sender)));
        }

        [Fact]
        public void NotifyFixGivesEveryUserAStepOfNoticesForAllStaff()
        {
            // One notice addressed to 所有员工 and one to an id list; only the first should get steps.
            int all = Db.Insert("INSERT INTO oaNotify (ToIDS) VALUES ('所有员工')");
            int one = Db.Insert("INSERT INTO oaNotify (ToIDS) VALUES ('1,')");
            Site s = Site.LoggedIn();
            s.Get("/Default/Desktop1.aspx");
            s.Post(new Dictionary<string, string> { { "Button1", "生成所有员工通知流程" } });
            Assert.Contains("alert('操作成功')", s.Html);
            // Every user gets exactly one step for the all-staff notice: the step count equals the
            // user count, and user 1 has one step.
            Assert.Equal(Db.Scalar("SELECT COUNT(*) FROM oaUsers"), Db.Scalar("SELECT COUNT(*) FROM oaNotifyStep WHERE NotifyID=" + all));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM oaNotifyStep WHERE UID=1 AND NotifyID=" + all)));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM oaNotifyStep WHERE NotifyID=" + one)));
        }

        [Fact]
        public void TransformerExportsFilesAndMakesStepsForDocumentsToAll()
        {
            string name = Db.Unique("附件") + ".txt";
            // A stored file row whose inputdate sets the export folder Upload/year/month/day, with
            // month and day not zero-padded; the file is named id_filename.
            int id = Db.Insert("INSERT INTO 结果 (filename,filevalue,inputdate) VALUES ('" + name + "',0x4F41,'2009-05-06 10:00:00')");
            // Two text rows that the Button1 export writes into 結果3.txt.
            Db.Insert("INSERT INTO 结果3 (filevalue) VALUES ('旧系统文本')");
            Db.Insert("INSERT INTO 结果3 (filevalue) VALUES ('第二行')");
            int dept = Db.NewDept();
            int from = Db.NewUser("杨发文", dept), old = Db.NewUser("朱老员工", dept), late = Db.NewUser("秦新员工", dept);
            // from and old get an AddTime earlier than the document's send time; late keeps its
            // new AddTime and so gets no step.
            SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, "UPDATE oaUsers SET AddTime='2020-01-01' WHERE UserID IN (" + from + "," + old + ")");
            // A document to 所有人, sent a day ago for the department, which Button4 turns into
            // steps.
            int doc = Db.Insert("INSERT INTO oaDocuments (FromID,ToIDS,Subject,SendTime,ToDeptID) VALUES (" + from + ",'所有人','全员公文','" + D(DateTime.Now.AddDays(-1)) + "'," + dept + ")");

            Site s = Site.LoggedIn();
            s.Get("/Transformer.aspx");
            s.Post(new Dictionary<string, string> { { "Button3", "导出附件" } });
            Assert.Contains("alert('success1')", s.Html);
            // Files land under Web/Upload below the OA_ROOT environment variable; each is deleted
            // after its check so that later runs do not find the old file.
            string site = Path.Combine(Environment.GetEnvironmentVariable("OA_ROOT"), "Web", "Upload");
            string file = Path.Combine(site, "2009", "5", "6", id + "_" + name);
            Assert.Equal("OA", File.ReadAllText(file));
            File.Delete(file);

            s.Post(new Dictionary<string, string> { { "Button1", "导出结果3文件" } });
            // The text export is read as GB2312, the encoding it is expected to be written in.
            string text = File.ReadAllText(Path.Combine(site, "结果3.txt"), System.Text.Encoding.GetEncoding("gb2312"));
            Assert.Contains("旧系统文本", text);
            Assert.Contains("第二行", text);
            File.Delete(Path.Combine(site, "结果3.txt"));

            s.Post(new Dictionary<string, string> { { "Button4", "生成所有人公文流程" } });
            Assert.Contains("alert('success')", s.Html);
            // Filter for the generated steps: this document, sent by its author, within its
            // department.
            string q = "SELECT COUNT(*) FROM oaDocumentStep WHERE DocumentID=" + doc + " AND SenderID=" + from + " AND DeptID=" + dept + " AND ";
            // The author gets a sender step (StepType 1), old gets a receiver step (StepType 0),
            // and late, who joined after the send time, gets none.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar(q + "StepType=1 AND UserID=" + from)));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar(q + "StepType=0 AND UserID=" + old)));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar(q + "UserID=" + late)));
        }
    }
}
