/*
 * Covers the pages of several small parts by inserting rows straight into the database and then
 * reading the pages back over HTTP. NewRule and NewBlog build oaRoles and oaBlogEntries rows whose
 * content is derived from the subject or title, so assertions can find it. Disk maps a site path
 * onto OA_ROOT/Web so uploaded files can be checked on disk. Most tests log in as the default
 * user, while Reader makes a user with only the main-frame permit to see what others are shown.
 * Grid and pager clicks are imitated by posting __EVENTTARGET and __EVENTARGUMENT, for example
 * "Page$2".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using ZenviVia.Data;
using static ZenviVia.Tests.Site;

namespace ZenviVia.Tests
{
    // Part L: company rules, blog, uploads, meetings, the affairs page and the FormView demo.
    public class MiscTests
    {
        static int NewRule(string subject, int type, string sendTime)
        {
            // FromID is always 1. The Show page shows that sender as administrator, and type 1 and
            // type 2 show two different class labels. The content wraps the subject in a
            // paragraph.
            return Db.Insert("INSERT INTO oaRoles (TypeID,FromID,Subject,Content,SendTime) VALUES (" + type + ",1,'" + subject + "','<p>" + subject + "的内容</p>','" + sendTime + "')");
        }

        static int NewBlog(string title, int author, int allowComments = 0, int markPrivate = 0)
        {
            // By default comments are off and the post is public.
            return Db.Insert("INSERT INTO oaBlogEntries (title,body,author_id,allowcomments,markprivate) VALUES ('" + title + "','正文" + title + "'," + author + "," + allowComments + "," + markPrivate + ")");
        }

        /// <summary>A user who can open the main frame (menu permit 1000) but holds no other page of this part.</summary>
        static Site Reader()
        {
            return Site.LoggedIn(Db.NewUser("读者"), "1000,");
        }

        static string Disk(string sitePath)
        {
            // OA_ROOT falls back to "..". "Web" is joined directly to sitePath, which starts with
            // "/", so "/Upload/a.txt" becomes "../Web/Upload/a.txt".
            return Path.Combine(Environment.GetEnvironmentVariable("OA_ROOT") ?? "..", "Web" + sitePath);
        }

        [Fact]
        public void RulesListShowsPostsBySubjectAndByMonth()
        {
            string a = Db.Unique("考勤制度"), b = Db.Unique("企业精神"), last = Db.Unique("月末"), next = Db.Unique("次月");
            int ra = NewRule(a, 1, "2024-03-05 10:00");
            NewRule(b, 2, DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
            // These two rules sit on either side of the March–April boundary, 23:30 on the last
            // day and 0:00 on the next.
            NewRule(last, 1, "2024-03-31 23:30");
            NewRule(next, 1, "2024-04-01 00:00");
            // An oaAddons row with Type 0 whose MainID is the rule's id is what links the
            // attachment to that rule.
            Db.Insert("INSERT INTO oaAddons (UserID,FileName,FilePath,FileExt,OriginFileName,Type,MainID) VALUES (1,'x.doc','/Upload/','.doc','" + a + ".doc',0," + ra + ")");
            Site s = Site.LoggedIn();
            s.Get("/role/list.aspx");
            Assert.Contains("Show.aspx?id=" + ra + "\">" + a + "</a>", s.Html);
            Assert.Contains(b, s.Html);
            Assert.Contains("点此下载附件：" + a + ".doc", s.Html);
            // The row must show the class label, the linked subject and the sender's display name
            // in that order.
            Assert.Matches("<td>公司文化</td><td><a[^>]*>" + b + "</a></td><td>管理员</td>", s.Html);
            // a month runs from its first day 0:0:0 to its last day 23:59:59
            s.Post(F("DdlYear", "2024", "DdlMonth", "3", "btnSearchByDate", "按月份查询"));
            Assert.Contains(a, s.Html);
            Assert.Contains(last, s.Html);
            Assert.DoesNotContain(next, s.Html);
            Assert.DoesNotContain(b, s.Html);
            // Dropping the first two characters checks that subject search matches part of a
            // title.
            s.Post(F("txtSltTitle", b.Substring(2), "btnSearchBySubject", "按标题查询"));
            Assert.Contains(b, s.Html);
            Assert.DoesNotContain(a, s.Html);
            // A search text with a quote still returns the no-records message.
            s.Post(F("txtSltTitle", "没有'这个", "btnSearchBySubject", "按标题查询"));
            Assert.Contains("没有记录", s.Html);
        }

        [Fact]
        public void RulesListPagesThroughEveryPost()
        {
            string stem = Db.Unique("规定"), other = NewRule(Db.Unique("别的"), 1, "2023-01-01 08:00").ToString();
            // Sixteen rules share one send time with the earlier rule, so the order within the
            // grid comes from something other than the time.
            for (int i = 1; i <= 16; i++) NewRule(stem + "-" + i + "号", 1, "2023-01-01 08:00");
            Site s = Site.LoggedIn();
            s.Get("/role/list.aspx");
            Assert.Contains(stem + "-16号", s.Html);
            // "-1号" can't match inside "-16号", because in "-16号" the digit 6 stands between 1 and
            // 号.
            Assert.DoesNotContain(stem + "-1号", s.Html);
            s.Post(F("__EVENTTARGET", "RoleGridView", "__EVENTARGUMENT", "Page$2"));
            Assert.Contains(stem + "-1号", s.Html);
            Assert.DoesNotContain(stem + "-16号", s.Html);
            // paging keeps the search
            s.Post(F("__EVENTTARGET", "RoleGridView", "__EVENTARGUMENT", "Page$1"));
            s.Post(F("txtSltTitle", stem, "btnSearchBySubject", "按标题查询"));
            // The search text is posted again with the page click, and page 2 of the results must
            // not bring in the other rule.
            s.Post(F("txtSltTitle", stem, "__EVENTTARGET", "RoleGridView", "__EVENTARGUMENT", "Page$2"));
            Assert.Contains(stem + "-1号", s.Html);
            Assert.DoesNotContain("Show.aspx?id=" + other + "\"", s.Html);
        }

        [Fact]
        public void RuleViewShowsSubjectContentSenderClassAndAttachments()
        {
            string a = Db.Unique("报销制度"), b = Db.Unique("团队文化");
            int ra = NewRule(a, 1, "2024-05-06 09:30"), rb = NewRule(b, 2, "2024-05-07 09:30");
            Db.Insert("INSERT INTO oaAddons (UserID,FileName,FilePath,FileExt,OriginFileName,Type,MainID) VALUES (1,'y.pdf','/Upload/','.pdf','" + a + ".pdf',0," + ra + ")");
            Site s = Site.LoggedIn();
            s.Get("/role/Show.aspx?id=" + ra);
            Assert.Contains("<span id=\"lblSubject\">" + a + "</span>", s.Html);
            Assert.Contains("<p>" + a + "的内容</p>", s.Html);
            Assert.Contains("<span id=\"lblSender\">administrator</span>", s.Html);
            Assert.Contains("<span id=\"lblClass\">公司制度</span>", s.Html);
            // The time shown is the stored 2024-05-06 09:30, in the server's date format.
            Assert.Contains("<span id=\"lblSendTime\">2024/5/6 9:30:00</span>", s.Html);
            Assert.Contains("点此下载附件：" + a + ".pdf", s.Html);
            // the attachment icon that the link shows
            Assert.Contains("src='../Images/folder.gif'", s.Html);
            s.Get("/role/Show.aspx?id=" + rb);
            Assert.Contains("<span id=\"lblClass\">公司文化</span>", s.Html);
            // An id past the rules just created gives an empty subject label.
            s.Get("/role/Show.aspx?id=" + (rb + 1000));
            Assert.Contains("<span id=\"lblSubject\"></span>", s.Html);
            // GIF files begin with the "GIF8" signature, so this confirms the icon is served.
            Assert.StartsWith("GIF8", s.Get("/Images/folder.gif"));
        }

        [Fact]
        public void BlogEntryShowsThePostToItsAuthorAndTakesAComment()
        {
            string title = Db.Unique("春游日记"), comment = Db.Unique("写得好");
            // The post is by user 1 with comments allowed, the only one of these blog posts that
            // shows the comment form.
            int id = NewBlog(title, 1, 1);
            Site s = Site.LoggedIn();
            s.Get("/Blog/Pages/BlogEntry.aspx?id=" + id);
            Assert.Matches("<title>\\s*" + title + "\\s*</title>", s.Html);
            Assert.Contains("<h2>" + title + "</h2>", s.Html);
            Assert.Contains("正文" + title, s.Html);
            Assert.Contains("这是您的文章", s.Html);
            // The comment author box is filled with the logged-in user's display name.
            Assert.Matches("value=\"管理员\"[^>]*authorTextBox", s.Html);
            Assert.Contains("共0条", s.Html);
            s.Post(F("bodyTextBox", comment, "InsertButton", "发表评论"));
            Assert.Contains("<b>管理员</b>", s.Html);
            Assert.Contains(comment, s.Html);
            Assert.Contains("共1条", s.Html);
            // The stored comment carries that display name as its author.
            Assert.Equal("管理员", Db.Scalar("select author from oaBlogComments where blog_id=" + id + " and body='" + comment + "'"));
        }

        [Fact]
        public void BlogMasterAddsTheUserIdToTheAddressOnce()
        {
            int id = NewBlog(Db.Unique("周记"), 1);
            Site s = Site.LoggedIn();
            s.Get("/Blog/Pages/BlogEntry.aspx?id=" + id);
            Assert.EndsWith("/Blog/Pages/BlogEntry.aspx?id=" + id + "&uid=1", s.Url);
            // the page counts the view before the master redirects, then once more at the new address
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("select num from oaBlogEntries where id=" + id)));
            s.Get(s.Url);
            Assert.EndsWith("&uid=1", s.Url);
            // Loading an address that already has uid does not append it again.
            Assert.DoesNotContain("&uid=1&uid", s.Url);
            Assert.Equal(3, Convert.ToInt32(Db.Scalar("select num from oaBlogEntries where id=" + id)));
        }

        [Fact]
        public void BlogHidesPrivatePostsFromOthersAndPagesTheComments()
        {
            string secret = Db.Unique("草稿"), open = Db.Unique("公开");
            // hidden is private. closed is public with comments off.
            int hidden = NewBlog(secret, 1, 0, 1), closed = NewBlog(open, 1);
            for (int i = 1; i <= 12; i++)
                new DataAccess().insertRow("oaBlogComments", "blog_id,author,body,datemodified", closed + ",'路人','评论" + i + "号','2024-01-01'");
            Site s = Reader();
            s.Get("/Blog/Pages/BlogEntry.aspx?id=" + hidden);
            Assert.Contains("文章还未发布，暂时不能查看。", s.Html);
            Assert.DoesNotContain("正文" + secret, s.Html);
            Assert.DoesNotContain("bodyTextBox", s.Html);
            // a reader whose session has ended (the login cookie kept) gets the same
            s.Cookies.GetCookies(new Uri(Root))["ASP.NET_SessionId"].Expired = true;
            s.Get("/Blog/Pages/BlogEntry.aspx?id=" + hidden);
            Assert.DoesNotContain("正文" + secret, s.Html);
            // another user's post: no edit panel; without allowcomments, no comment form
            s.Get("/Blog/Pages/BlogEntry.aspx?id=" + closed);
            Assert.Contains("正文" + open, s.Html);
            Assert.DoesNotContain("这是您的文章", s.Html);
            Assert.DoesNotContain("bodyTextBox", s.Html);
            // Page 2 holds comments 1 and 2, so page 1 holds 3 to 12. That means ten comments per
            // page, highest number first.
            Assert.Contains("共12条 第1/2页", s.Html);
            Assert.Contains("评论12号", s.Html);
            Assert.DoesNotContain("评论2号", s.Html);
            s.Post(F("__EVENTTARGET", "ctl00$ContentPlaceHolder1$AspNetPager1", "__EVENTARGUMENT", "2"));
            Assert.Contains("共12条 第2/2页", s.Html);
            Assert.Contains("评论1号", s.Html);
            Assert.Contains("评论2号", s.Html);
            Assert.DoesNotContain("评论3号", s.Html);
        }

        [Fact]
        public void UploadRecordsTheAttachmentAndHandsItsIdToTheParentForm()
        {
            string name = Db.Unique("纪要"), bad = Db.Unique("工具");
            byte[] data = Encoding.UTF8.GetBytes("会议纪要内容");
            Site s = Site.LoggedIn();
            // id and nm name the parent form's fields to fill. type=9 is stored as the addon's
            // Type.
            s.Get("/Upload.aspx?id=Addons&nm=AddonName&type=9");
            s.PostFile(F("Submit", "上传"), "Addon1", name + ".txt", data);
            int addon = Convert.ToInt32(Db.Scalar("select AddonID from oaAddons where OriginFileName='" + name + ".txt'"));
            // The reply script writes the new AddonID into the parent's id field and appends the
            // name, without its extension, to the name field.
            Assert.Contains("parent.aspnetForm['Addons'].value='" + addon + "'", s.Html);
            Assert.Contains("parent.aspnetForm['AddonName'].value+'" + name + ",'", s.Html);
            Assert.Contains("附件上传成功!", s.Html);
            Assert.Equal(9, Convert.ToInt32(Db.Scalar("select Type from oaAddons where AddonID=" + addon)));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select UserID from oaAddons where AddonID=" + addon)));
            DateTime now = DateTime.Now;
            string path = (string)Db.Scalar("select FilePath from oaAddons where AddonID=" + addon), file = (string)Db.Scalar("select FileName from oaAddons where AddonID=" + addon);
            // The folder is dated with unpadded month and day, so a 7 March upload goes under
            // /Upload/<year>/3/7/.
            Assert.Equal("/Upload/" + now.Year + "/" + now.Month + "/" + now.Day + "/", path);
            // The stored file name ends with "_" followed by the original name.
            Assert.EndsWith("_" + name + ".txt", file);
            Assert.Equal(data, File.ReadAllBytes(Disk(path + file)));
            // An .exe upload is refused, and no oaAddons row is written for it.
            s.PostFile(F("Submit", "上传"), "Addon1", bad + ".exe", data);
            Assert.Contains("不正确的上传文件!", s.Html);
            Assert.Null(Db.Scalar("select AddonID from oaAddons where OriginFileName='" + bad + ".exe'"));
            s.PostFile(F("Submit", "上传"), "Addon1", "王's.txt", data);
            Assert.Contains(".value+'王\\u0027s,'", s.Html);
        }

        [Fact]
        public void UploadFileKeepsOnlyTheListedTypes()
        {
            string name = Db.Unique("手册");
            Site s = Site.LoggedIn();
            s.Get("/UploadFile.aspx");
            // An upper-case .PDF extension is accepted, and the file keeps its name under
            // /Upload/.
            s.PostFile(F("Button1", "上传"), "FileUpload1", name + ".PDF", Encoding.ASCII.GetBytes("%PDF-1.4"));
            Assert.Contains("上传完成", s.Html);
            Assert.True(File.Exists(Disk("/Upload/" + name + ".PDF")));
            s.PostFile(F("Button1", "上传"), "FileUpload1", name + ".sh", Encoding.ASCII.GetBytes("echo"));
            Assert.Contains("系统不接受此类型文件", s.Html);
            Assert.False(File.Exists(Disk("/Upload/" + name + ".sh")));
            // A post with no file at all gets the same refusal.
            s.Post(F("Button1", "上传"));
            Assert.Contains("系统不接受此类型文件", s.Html);
        }

        [Fact]
        public void MeetingListDeletesOnlyTheTickedMeetings()
        {
            string m1 = Db.Unique("周例会"), m2 = Db.Unique("年终总结");
            int id1 = Db.Insert("INSERT INTO oaMeeting (Title,Place,MeetTime) VALUES ('" + m1 + "','三楼','2025-06-02 09:00')");
            int id2 = Db.Insert("INSERT INTO oaMeeting (Title,Place,MeetTime) VALUES ('" + m2 + "','礼堂','2025-12-30 14:00')");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Meeting/List.aspx");
            Assert.Contains(m1, s.Html);
            Assert.Contains("<td>" + m2 + "</td><td>礼堂</td><td>2025-12-30 14:00</td>", s.Html);
            // With nothing ticked, both meetings stay.
            s.Post(F("Button3", "删除选中的会议"));
            Assert.Contains(m1, s.Html);
            Assert.Contains(m2, s.Html);
            // Takes the checkbox name from the row whose title cell holds m1.
            string box = Regex.Match(s.Html, "name=\"([^\"]*CheckMeet)\" /></td><td>" + m1 + "<").Groups[1].Value;
            s.Post(F(box, "on", "Button3", "删除选中的会议"));
            Assert.DoesNotContain(m1, s.Html);
            Assert.Contains(m2, s.Html);
            Assert.Null(Db.Scalar("select ID from oaMeeting where ID=" + id1));
            Assert.NotNull(Db.Scalar("select ID from oaMeeting where ID=" + id2));
        }

        [Fact]
        public void AffairsPageOpensWithItsButton()
        {
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Process/addaffairs.aspx");
            Assert.Contains("name=\"SaveDriverInfo\"", s.Html);
            Assert.Contains("id=\"ShowError\"", s.Html);
            // Posting the save button returns the same form.
            s.Post(F("SaveDriverInfo", "保存"));
            Assert.Contains("name=\"SaveDriverInfo\"", s.Html);
        }

        [Fact]
        public void FormViewDemoShowsOneEmployeeAPage()
        {
            Db.NewUser("第二位员工");
            // The second page of the form view shows the user with the lowest id above 1, while
            // the first page shows user 1, administrator.
            string second = (string)Db.Scalar("select UserName from oaUsers where UserID=(select min(UserID) from oaUsers where UserID>1)");
            Site s = Site.LoggedIn();
            s.Get("/FormView.aspx");
            Assert.Contains("<td>administrator</td>", s.Html);
            Assert.Contains("<td>管理员</td>", s.Html);
            Assert.DoesNotContain("<td>" + second + "</td>", s.Html);
            s.Post(F("__EVENTTARGET", "EmployeeFormView", "__EVENTARGUMENT", "Page$2"));
            Assert.Contains("<td>" + second + "</td>", s.Html);
            Assert.DoesNotContain("<td>administrator</td>", s.Html);
        }
    }
}
