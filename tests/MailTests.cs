/*
 * Drives the mail pages over HTTP against a live SMTP server and POP3 server, then checks the
 * outcome in the database, on disk and in the mailbox itself. MailUser gives each test a fresh
 * user whose default account points at the local servers. Send posts the compose form. Delivery is
 * asynchronous, so WaitFor polls PopCount until the POP3 server holds the expected number of
 * messages before a test opens the inbox page. The tests load MailInBox.aspx before they read
 * oaMailBox rows through MailField. SendRaw skips the pages entirely and hands a hand-built MIME
 * message to the SMTP server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using ZenviVia.Data;

namespace ZenviVia.Tests
{
    // Part E through HTTP: accounts on MailSet, mail sent on MailSend through the SMTP server (exim) into the
    // mailboxes that the POP3 server (dovecot) serves, fetched on MailInBox, read, deleted; drafts.
    public class MailTests
    {
        static readonly string Pop3Port = Environment.GetEnvironmentVariable("OA_POP3_PORT") ?? "1100", Pop3 = "127.0.0.1:" + Pop3Port;

        /// <summary>A new user with the mail pages' permits, logged in, whose default account (mailbox = login name) is entered on MailSet.</summary>
        static Site MailUser(out int id, out string box)
        {
            id = Db.NewUser("邮件用户");
            box = Db.UserName(id);
            Site s = Site.LoggedIn(id, "300,301,302,303,");
            // Sending, fetching and drafts all use this default account.
            // InboxWithoutAnAccountIsEmpty shows that a user who never saved one gets an inbox
            // with no rows.
            AddAccount(s, box, true);
            return s;
        }

        static void AddAccount(Site s, string box, bool isDefault)
        {
            // The form is loaded before the Post so the Post goes back to this account page.
            s.Get("/SubModule/MailBox/MailSet.aspx");
            // The password "pw" must match the one PopCount logs in with. TextBox3 is the SMTP
            // host, which the attachment test later redirects through the Smtp column. TextBox5
            // ends up in the Name column.
            var f = new Dictionary<string, string> { { "TextBox1", box + "@localhost" }, { "TextBox2", "pw" }, { "TextBox3", "127.0.0.1" },
                { "TextBox4", Pop3 }, { "TextBox5", box }, { "NewMailSet", "保存" } };
            // An unticked checkbox posts nothing, so leaving out the key is how a non-default
            // account is saved.
            if (isDefault) f["CheckBox1"] = "on";
            s.Post(f);
        }

        /// <summary>
        /// Returns the page that answers the send, so callers can look for the completion text or
        /// an exception name. The cc address defaults to empty.
        /// </summary>
        static string Send(Site s, string to, string subject, string body, string fileName = null, byte[] file = null, string cc = "")
        {
            s.Get("/SubModule/MailBox/MailSend.aspx");
            // The AttFile part is always posted. With no attachment it carries an empty file name
            // and zero bytes.
            return s.PostFile(new Dictionary<string, string> { { "MailTo", to }, { "MailCC", cc }, { "MailSubject", subject }, { "MailBody", body }, { "SendDo", "发送" } },
                "AttFile", fileName ?? "", file ?? new byte[0]);
        }

        /// <summary>The number of messages in a mailbox, asked of the POP3 server (STAT).</summary>
        static int PopCount(string box)
        {
            // Opens a new POP3 session on each call. The greeting and the USER and PASS replies
            // are read but not inspected. STAT answers "+OK count size", so "+OK 2 1534" yields 2
            // from the second field.
            using (var c = new TcpClient("127.0.0.1", int.Parse(Pop3Port)))
            {
                var r = new StreamReader(c.GetStream());
                var w = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                r.ReadLine();
                w.WriteLine("USER " + box); r.ReadLine();
                w.WriteLine("PASS pw"); r.ReadLine();
                w.WriteLine("STAT");
                int n = int.Parse(r.ReadLine().Split(' ')[1]);
                // QUIT is sent without reading its reply, and leaving the using block closes the
                // connection.
                w.WriteLine("QUIT");
                return n;
            }
        }

        static void WaitFor(string box, int count)
        {
            // Polls at most 60 times with 500 ms between tries, roughly 30 seconds. It stops as
            // soon as the mailbox holds at least count messages.
            for (int i = 0; i < 60 && PopCount(box) < count; i++) Thread.Sleep(500);
            // The check is for equality, so a mailbox that ends with more messages than expected
            // also fails.
            Assert.Equal(count, PopCount(box));
        }

        /// <summary>Hands a mail, as its sender's program wrote it, to the SMTP server.</summary>
        static void SendRaw(string to, string message)
        {
            // The SMTP port comes from OA_SMTP_PORT and defaults to 2525.
            using (var c = new TcpClient("127.0.0.1", int.Parse(Environment.GetEnvironmentVariable("OA_SMTP_PORT") ?? "2525")))
            {
                var r = new StreamReader(c.GetStream());
                var w = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                r.ReadLine();
                // One reply line is read after each command to keep reads in step with writes, and
                // HELO gets a single-line reply. The message text is followed by CRLF and a lone
                // "." line, which ends the DATA section.
                foreach (string line in new[] { "HELO localhost", "MAIL FROM:<outside@localhost>", "RCPT TO:<" + to + ">", "DATA", message + "\r\n.", "QUIT" })
                {
                    w.WriteLine(line);
                    r.ReadLine();
                }
            }
        }

        static object MailField(string column, int userId, string subject)
        {
            // Returns the first column of the first matching row, or null when no row matches,
            // which the delete test relies on. The subject must match exactly.
            return Db.Scalar("SELECT " + column + " FROM oaMailBox WHERE UserID=" + userId + " AND Subject='" + subject + "'");
        }

        [Fact]
        public void MailSetAddsAccountsAndKeepsOneDefault()
        {
            int id;
            string box;
            Site s = MailUser(out id, out box);
            // After saving, the browser is still on the account page.
            Assert.Contains("/SubModule/MailBox/MailSet.aspx", s.Url);
            Assert.Equal(box + "@localhost", Db.Scalar("SELECT Mail FROM oaMailSet WHERE IsDefault=1 AND UserId=" + id));
            Assert.Equal(Pop3, Db.Scalar("SELECT Pop FROM oaMailSet WHERE UserId=" + id));
            // an account saved without the box stays beside the default; a new default replaces the old one
            AddAccount(s, "other", false);
            Assert.Equal(box, Db.Scalar("SELECT Name FROM oaMailSet WHERE IsDefault=1 AND UserId=" + id));
            AddAccount(s, "third", true);
            Assert.Equal("third", Db.Scalar("SELECT Name FROM oaMailSet WHERE IsDefault=1 AND UserId=" + id));
            // Three rows remain: the first default, "other" and "third". Saving a new default
            // clears the old flag instead of removing that account.
            Assert.Equal(3, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM oaMailSet WHERE UserId=" + id)));
        }

        [Fact]
        public void MailSentWithAttachmentArrivesInTheOtherUsersInbox()
        {
            int a, b, c;
            string boxA, boxB, boxC;
            // A sends to B and puts C on copy, so both B and C must receive the one mail.
            Site sa = MailUser(out a, out boxA), sb = MailUser(out b, out boxB), sc = MailUser(out c, out boxC);
            string page = Send(sa, boxB + "@localhost", "周报 第一周", "本周工作：\r\n完成邮件模块。", "说明.txt", Encoding.UTF8.GetBytes("附件内容"), boxC + "@localhost");
            Assert.Contains("发件人：", page);
            Assert.Contains(">发送已完成.</span>", page);
            WaitFor(boxB, 1);
            WaitFor(boxC, 1);
            Assert.Contains("周报 第一周", sc.Get("/SubModule/MailBox/MailInBox.aspx"));
            sb.Get("/SubModule/MailBox/MailInBox.aspx");
            Assert.Contains("周报 第一周", sb.Html);
            Assert.Contains(boxA + "@localhost", sb.Html);
            // the attachment went to disk under EmailPath and into oaAddons, named in MailATT
            string att = (string)MailField("MailATT", b, "周报 第一周");
            // MailATT is a comma-terminated list of oaAddons ids. One attachment gives one id,
            // such as "57,".
            Assert.Matches("^[0-9]+,$", att);
            string addon = att.TrimEnd(',');
            Assert.Equal("说明.txt", Db.Scalar("SELECT OriginFileName FROM oaAddons WHERE AddonID=" + addon));
            // The path on disk is OA_ROOT/Web joined with FilePath followed by FileName, which the
            // SQL concatenates.
            string file = Path.Combine(Environment.GetEnvironmentVariable("OA_ROOT"), "Web",
                Db.Scalar("SELECT CONCAT(FilePath, FileName) FROM oaAddons WHERE AddonID=" + addon).ToString());
            Assert.Equal("附件内容", File.ReadAllText(file));
            // GetFullPath on both sides resolves any ".." segments before the prefix comparison.
            // The stored path must therefore really lead into OA_ROOT/var/mail.
            Assert.StartsWith(Path.GetFullPath(Path.Combine(Environment.GetEnvironmentVariable("OA_ROOT"), "var/mail")), Path.GetFullPath(file));
            // an SMTP server that can't be reached: the page shows the error
            new DataAccess().UpdateRow("oaMailSet", "Smtp='127.0.0.2' WHERE UserId=" + a);
            Assert.Contains("SmtpException", Send(sa, boxB + "@localhost", "不可达", "x"));
        }

        [Fact]
        public void InboxFetchesTheNewestNAndNoMessageTwice()
        {
            int a, b;
            string boxA, boxB;
            Site sa = MailUser(out a, out boxA), sb = MailUser(out b, out boxB);
            sb.Get("/SubModule/MailBox/MailInBox.aspx");
            Send(sa, boxB + "@localhost", "第一封", "一");
            WaitFor(boxB, 1);
            Send(sa, boxB + "@localhost", "第二封", "二");
            WaitFor(boxB, 2);
            // TextBox1 sets how many messages to fetch. A value of 1 takes only the newest, the
            // second mail.
            sb.Post(new Dictionary<string, string> { { "TextBox1", "1" }, { "ButtonPop", "收信" } });
            Assert.Contains("第二封", sb.Html);
            Assert.DoesNotContain("第一封", sb.Html);
            // Asking for 10 when only 2 exist also brings in the older mail.
            sb.Post(new Dictionary<string, string> { { "TextBox1", "10" }, { "ButtonPop", "收信" } });
            Assert.Contains("第一封", sb.Html);
            sb.Get("/SubModule/MailBox/MailInBox.aspx");
            // After three fetches there are still exactly two MailType 0 rows, so a message
            // fetched before is not stored a second time.
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM oaMailBox WHERE MailType=0 AND UserID=" + b)));
            // Only the date part is compared, since the time depends on when the mail went out.
            Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(MailField("MailDate", b, "第一封")).Date);
        }

        [Fact]
        public void InboxKeepsTheSendTimeAndTheFilesOfAnAttachedMail()
        {
            int b;
            string boxB;
            Site sb = MailUser(out b, out boxB);
            // The outer mail is multipart, with a text part and a message/rfc822 part. The
            // attached mail is itself multipart and carries plan.txt as an attachment, one level
            // down.
            SendRaw(boxB + "@localhost", "From: outside@localhost\r\nTo: " + boxB + "@localhost\r\nSubject: forwarded\r\nDate: Thu, 10 Dec 2026 10:00:00 +0800 (CST)\r\n"
                + "MIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"o\"\r\n\r\n--o\r\nContent-Type: text/plain\r\n\r\nsee the attached mail\r\n"
                + "--o\r\nContent-Type: message/rfc822\r\nContent-Disposition: attachment\r\n\r\nFrom: a@localhost\r\nSubject: inner\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"i\"\r\n\r\n"
                + "--i\r\nContent-Type: text/plain\r\n\r\ninner text\r\n--i\r\nContent-Type: text/plain\r\nContent-Disposition: attachment; filename=\"plan.txt\"\r\n\r\nplan\r\n--i--\r\n--o--");
            WaitFor(boxB, 1);
            sb.Get("/SubModule/MailBox/MailInBox.aspx");
            // The Date header carries a +0800 offset. MailDate must equal that instant in the
            // machine's local time, so the header's time is kept instead of the fetch time.
            Assert.Equal(DateTimeOffset.Parse("2026-12-10 10:00:00 +08:00").LocalDateTime, Convert.ToDateTime(MailField("MailDate", b, "forwarded")));
            string att = (string)MailField("MailATT", b, "forwarded");
            Assert.Matches("^[0-9]+,$", att);
            // The one attachment recorded is plan.txt, found inside the attached message.
            Assert.Equal("plan.txt", Db.Scalar("SELECT OriginFileName FROM oaAddons WHERE AddonID=" + att.TrimEnd(',')));
        }

        [Fact]
        public void InboxWithoutAnAccountIsEmpty()
        {
            int id = Db.NewUser("无邮箱");
            // This user holds only permit 300 and never saves an account.
            Site s = Site.LoggedIn(id, "300,");
            s.Get("/SubModule/MailBox/MailInBox.aspx");
            Assert.Contains("ButtonPop", s.Html);
            // The page still shows the fetch button, but the grid has no data cells.
            Assert.DoesNotContain("<td>", s.Html);
        }

        [Fact]
        public void MailContentShowsOnlyTheUsersOwnMail()
        {
            int a, b;
            string boxA, boxB;
            Site sa = MailUser(out a, out boxA), sb = MailUser(out b, out boxB);
            // The body contains "&" so the test can check that the content page escapes it.
            Send(sa, boxB + "@localhost", "会议通知", "周五下午三点开会 A&B");
            WaitFor(boxB, 1);
            sb.Get("/SubModule/MailBox/MailInBox.aspx");
            object mailId = MailField("MailID", b, "会议通知");
            Assert.Contains("MailContent.aspx?id=" + mailId, sb.Html);
            sb.Get("/SubModule/MailBox/MailContent.aspx?id=" + mailId);
            Assert.Contains("周五下午三点开会 A&amp;B", sb.Html);
            // A asks for B's mail by id and gets the no-content text, so the lookup is limited to
            // the logged-in user's rows.
            sa.Get("/SubModule/MailBox/MailContent.aspx?id=" + mailId);
            Assert.Contains("该邮件无内容", sa.Html);
            Assert.DoesNotContain("周五下午三点开会", sa.Html);
        }

        [Fact]
        public void DeleteRemovesMailFromServerInboxAndItsAttachment()
        {
            int a, b;
            string boxA, boxB;
            Site sa = MailUser(out a, out boxA), sb = MailUser(out b, out boxB);
            Send(sa, boxB + "@localhost", "待删除", "正文", "a.txt", Encoding.UTF8.GetBytes("x"));
            WaitFor(boxB, 1);
            sb.Get("/SubModule/MailBox/MailInBox.aspx");
            string addon = ((string)MailField("MailATT", b, "待删除")).TrimEnd(',');
            string file = Path.Combine(Environment.GetEnvironmentVariable("OA_ROOT"), "Web",
                Db.Scalar("SELECT CONCAT(FilePath, FileName) FROM oaAddons WHERE AddonID=" + addon).ToString());
            Assert.True(File.Exists(file));
            // ticked rows and the button
            sb.Post(new Dictionary<string, string> { { "CheckBox", "on" }, { "ButtonDel", "删除" } });
            Assert.DoesNotContain("待删除", sb.Html);
            Assert.Equal(0, PopCount(boxB));
            Assert.Null(MailField("MailID", b, "待删除"));
            Assert.Null(Db.Scalar("SELECT AddonID FROM oaAddons WHERE AddonID=" + addon));
            Assert.False(File.Exists(file));
            // the grid row's Delete link
            Send(sa, boxB + "@localhost", "行删除", "正文");
            WaitFor(boxB, 1);
            sb.Get("/SubModule/MailBox/MailInBox.aspx");
            Assert.Contains("行删除", sb.Html);
            // Posts the grid's own postback for the Delete command on row index 0, as clicking the
            // row's link would.
            sb.Post(new Dictionary<string, string> { { "__EVENTTARGET", "GridViewInBox" }, { "__EVENTARGUMENT", "Delete$0" } });
            Assert.Equal(0, PopCount(boxB));
            Assert.Null(MailField("MailID", b, "行删除"));
            sb.Get("/SubModule/MailBox/MailInBox.aspx");
            Assert.DoesNotContain("行删除", sb.Html);
        }

        [Fact]
        public void AttachmentOver10MBIsRefused()
        {
            int a, b;
            string boxA, boxB;
            Site sa = MailUser(out a, out boxA), sb = MailUser(out b, out boxB);
            // 10,240,001 bytes is one byte more than 10,240,000.
            string page = Send(sa, boxB + "@localhost", "大附件", "正文", "big.bin", new byte[10240001]);
            Assert.Contains("The file you selected is larger than 10MB", page);
            // A refused send gives nothing to wait for, so a fixed pause stands in before
            // confirming that the mailbox stayed empty.
            Thread.Sleep(2000);
            Assert.Equal(0, PopCount(boxB));
        }

        [Fact]
        public void DraftIsSavedAndLoadedBackAndEditsAreKept()
        {
            int id;
            string box;
            Site s = MailUser(out id, out box);
            // The email query parameter fills the To field when the page opens.
            s.Get("/SubModule/MailBox/MailSend.aspx?email=boss@localhost");
            Assert.Contains("value=\"boss@localhost\"", s.Html);
            s.Post(new Dictionary<string, string> { { "MailCC", "cc@localhost" }, { "MailSubject", "草稿一" }, { "MailBody", "未完成的内容" }, { "SendSave", "存草稿" } });
            // MailType 1 marks drafts, while received mail is stored with MailType 0.
            object mailId = Db.Scalar("SELECT MailID FROM oaMailBox WHERE MailType=1 AND UserID=" + id);
            // The draft's sender is the user's default account address.
            Assert.Equal(box + "@localhost", MailField("MailFrom", id, "草稿一"));
            s.Get("/SubModule/MailBox/MailSend.aspx?mailid=" + mailId);
            Assert.Contains("value=\"boss@localhost\"", s.Html);
            Assert.Contains("value=\"cc@localhost\"", s.Html);
            Assert.Contains("未完成的内容", s.Html);
            // saving the loaded draft keeps the user's edits (a new draft row)
            s.Post(new Dictionary<string, string> { { "MailSubject", "草稿二" }, { "SendSave", "存草稿" } });
            Assert.Equal("boss@localhost", MailField("MailTo", id, "草稿二"));
            // a bad id and another user's draft load nothing
            s.Get("/SubModule/MailBox/MailSend.aspx?mailid=abc");
            Assert.DoesNotContain("boss@localhost", s.Html);
            int other;
            string otherBox;
            // A second user asking for the first user's draft id gets the page without its body.
            Assert.DoesNotContain("未完成的内容", MailUser(out other, out otherBox).Get("/SubModule/MailBox/MailSend.aspx?mailid=" + mailId));
        }

        [Fact]
        public void DraftBoxListsTheUsersDraftsAndDeletesTicked()
        {
            int a, b;
            string boxA, boxB;
            Site sa = MailUser(out a, out boxA), sb = MailUser(out b, out boxB);
            // A saves two drafts and B saves one. DraftBox must list only A's two.
            foreach (var f in new[] { "甲稿", "乙稿" })
            {
                sa.Get("/SubModule/MailBox/MailSend.aspx");
                sa.Post(new Dictionary<string, string> { { "MailTo", "x@localhost" }, { "MailSubject", f }, { "SendSave", "存草稿" } });
            }
            sb.Get("/SubModule/MailBox/MailSend.aspx");
            sb.Post(new Dictionary<string, string> { { "MailTo", "y@localhost" }, { "MailSubject", "丙稿" }, { "SendSave", "存草稿" } });
            sa.Get("/SubModule/MailBox/DraftBox.aspx");
            Assert.Contains("乙稿", sa.Html);
            // Each draft row links back to the compose page with its MailID, which is how a draft
            // is reopened.
            Assert.Contains("MailSend.aspx?mailid=" + MailField("MailID", a, "甲稿"), sa.Html);
            Assert.DoesNotContain("丙稿", sa.Html);
            // newest first: the first row's box is 乙稿's
            sa.Post(new Dictionary<string, string> { { "CheckRow", "on" }, { "Button1", "删除" } });
            Assert.DoesNotContain("乙稿", sa.Html);
            Assert.Contains("甲稿", sa.Html);
            Assert.Null(MailField("MailID", a, "乙稿"));
        }
    }
}
