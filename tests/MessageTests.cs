/*
 * Exercises internal messages, friends and mobile SMS records over HTTP, checking the results in
 * oaSMS, oaFriends and oaSMS1. Messages are either posted through Send.aspx or written with
 * SMS.SendSMSs and then read from another user's session opened with As. The mobile SMS pages are
 * tested on rows that NewSms inserts straight into oaSMS1. Count runs a COUNT(*) over any
 * table-and-where text so each test can check exactly how many rows an action wrote or removed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using ZenviVia.Role;
using static ZenviVia.Tests.Site;

namespace ZenviVia.Tests
{
    // Part F through HTTP: internal messages, friends, mobile SMS records.
    public class MessageTests
    {
        /// <summary>
        /// Folder prefix shared by every page URL in this part.
        /// </summary>
        const string M = "/SubModule/Message/";

        static int Count(string fromWhere)
        {
            // The argument is everything after "from". Count("oaSMS where Topic='x'") runs select
            // count(*) from oaSMS where Topic='x'.
            return Convert.ToInt32(Db.Scalar("select count(*) from " + fromWhere));
        }

        /// <summary>Logs in as the user, holding the part's menu permits (a user with none gets no menu).</summary>
        static Site As(int user)
        {
            return Site.LoggedIn(user, "400,401,402,403,404,");
        }

        [Fact]
        public void SendWritesOneMessagePerPickedUserAndAlwaysAlerts()
        {
            int a = Db.NewUser("收件甲"), b = Db.NewUser("收件乙");
            string topic = Db.Unique("通知");
            Site s = Site.LoggedIn();
            // The id and name parameters fill the recipient name box before anything is posted.
            s.Get(M + "Send.aspx?id=" + a + "&name=收件甲");
            Assert.Contains("value=\"收件甲\"", s.Html);
            // ToIDS is a comma-terminated id list, and each id gets its own row, so two ids give
            // two unread rows. Site.LoggedIn() with no arguments acts as user 1, as the SenderID=1
            // filter shows.
            s.Post(F("ToIDS", a + "," + b + ",", "Topic", topic, "Contxt", "周五开会", "SendMsgButton", "发送"));
            Assert.Contains("alert('发送成功！')", s.Html);
            Assert.Equal(2, Count("oaSMS where SenderID=1 and Topic='" + topic + "' and Content='周五开会' and IsRead=0 and ReceiverID in (" + a + "," + b + ")"));
            // no one picked: nothing is written, the alert still comes
            s.Post(F("ToIDS", "", "Topic", topic + "x", "Contxt", "无人", "SendMsgButton", "发送"));
            Assert.Contains("alert('发送成功！')", s.Html);
            Assert.Equal(0, Count("oaSMS where Topic='" + topic + "x'"));
        }

        [Fact]
        public void MessageBoxAddsTheSenderAsFriendRepliesAndDeletes()
        {
            int a = Db.NewUser("发信人"), b = Db.NewUser("收信人");
            string topic = Db.Unique("问候");
            // Writes one message from a to b directly, without the send page.
            new SMS().SendSMSs(a.ToString(), new[] { b.ToString() }, topic, "你好", "0");
            Site s = As(b);
            s.Get(M + "MessageBox.aspx");
            Assert.Contains(topic, s.Html);
            Assert.Contains("发信人", s.Html);
            // Selecting the first row adds its sender to the reader's friends in group 0.
            s.Post(F("__EVENTTARGET", "GridViewBox", "__EVENTARGUMENT", "Select$0"));
            Assert.Equal(1, Count("oaFriends where UserID=" + b + " and FriendID=" + a + " and FriendGroupID=0"));
            // RowBox gives the name of the checkbox on the row showing the topic. A reply posted
            // with it ticked goes to that row's sender.
            s.Post(F(s.RowBox(topic, "CheckBoxMsg"), "on", "Topic", "回" + topic, "Contxt", "收到", "SendMsgButton", "回复"));
            Assert.Equal(1, Count("oaSMS where SenderID=" + b + " and ReceiverID=" + a + " and Topic='回" + topic + "'"));
            s.Post(F(s.RowBox(topic, "CheckBoxMsg"), "on", "ButtonDel", "删除"));
            // After deleting, the page moves to the type=0 listing. With no messages left, it has
            // no delete button.
            Assert.Contains("MessageBox.aspx?type=0", s.Url);
            Assert.Equal(0, Count("oaSMS where Topic='" + topic + "'"));
            Assert.DoesNotContain("ButtonDel", s.Html);
        }

        [Fact]
        public void HistoryListsReceivedSentAndConversationAndDeletes()
        {
            int a = Db.NewUser("老王"), b = Db.NewUser("小李");
            // t1 ends in "&" so its HTML encoding can be checked.
            string t1 = Db.Unique("来") + "&", t2 = Db.Unique("去");
            new SMS().SendSMSs(a.ToString(), new[] { b.ToString() }, t1, "甲到乙", "0");
            new SMS().SendSMSs(b.ToString(), new[] { a.ToString() }, t2, "乙到甲", "0");
            Site s = As(b);
            // Type 1 leads to History.aspx with uid set, listing received mail. Type 2 uses usid
            // and lists sent mail.
            s.Get(M + "MessageBox.aspx?type=1");
            Assert.Contains("History.aspx?uid=" + b, s.Url);
            // The unread topic is shown in bold. Since t1 already ends with "&", its encoded form
            // is t1 followed by "amp;".
            Assert.Contains("<b>" + t1 + "amp;</b>", s.Html);
            Assert.Contains("未读", s.Html);
            Assert.DoesNotContain(t2, s.Html);
            s.Get(M + "MessageBox.aspx?type=2");
            Assert.Contains("History.aspx?usid=" + b, s.Url);
            Assert.Contains(t2, s.Html);
            Assert.DoesNotContain(t1, s.Html);
            // With a as b's only friend, row 0 of GridView1 picks a, as the resulting usid shows.
            Users.AddFriend(b.ToString(), a.ToString(), "1");
            s.Get(M + "History.aspx?uid=" + b);
            s.Post(F("__EVENTTARGET", "ctl00$ContentPlaceHolder1$GridView1", "__EVENTARGUMENT", "Select$0"));
            // The selected conversation shows both directions between b and a.
            Assert.EndsWith("History.aspx?uid=" + b + "&usid=" + a, s.Url);
            Assert.Contains(t1, s.Html);
            Assert.Contains(t2, s.Html);
            // Only the ticked message, t2, is removed. t1 stays.
            s.Post(F(s.RowBox(t2, "CheckRow"), "on", "Button5", "删除"));
            Assert.Equal(0, Count("oaSMS where Topic='" + t2 + "'"));
            Assert.Equal(1, Count("oaSMS where Topic='" + t1 + "'"));
            // another user's history is refused
            s.Get(M + "History.aspx?uid=" + a);
            Assert.Contains("/Main_Default.aspx", s.Url);
        }

        [Fact]
        public void FriendListAddsAPickedUserOnceAndListsByType()
        {
            string name = Db.Unique("友"), other = Db.Unique("组零");
            int me = Db.NewUser("我"), f = Db.NewUser(name), g = Db.NewUser(other);
            // g is made a friend in group 0 before the page is opened.
            Users.AddFriend(me.ToString(), g.ToString(), "0");
            Site s = As(me);
            s.Get(M + "FriendList.aspx");
            // The picker's value takes the form "id:::name". Posting it with Button1 as the event
            // target adds that user as a friend.
            s.Post(F("__EVENTTARGET", "Button1", "DropDownList3$cdd", f + ":::" + name));
            Assert.Contains("FriendList.aspx?type=0", s.Url);
            Assert.Contains(name, s.Html);
            Assert.Contains(other, s.Html);
            s.Post(F("ListType", "1", "SelectType", "查看"));
            // Type 1 lists the new friend but not g, the group-0 friend, while type 0 showed both.
            Assert.Contains("type=1", s.Url);
            Assert.Contains(name, s.Html);
            Assert.DoesNotContain(other, s.Html);
            // the same friend again, and no one picked: nothing more is added
            s.Post(F("__EVENTTARGET", "Button1", "DropDownList3$cdd", f + ":::" + name));
            s.Post(F("__EVENTTARGET", "Button1", "DropDownList3$cdd", ""));
            // Two rows remain, g and f once, so repeating the same friend adds nothing and an
            // empty pick adds nothing either.
            Assert.Equal(2, Count("oaFriends where UserID=" + me));
        }

        [Fact]
        public void GroupManageOpens()
        {
            Site s = Site.LoggedIn();
            s.Get(M + "GroupManage.aspx");
            Assert.Contains("好友分组", s.Html);
        }

        static int NewSms(int sender, string receiver, string tel, string topic, int status, int type)
        {
            // An empty receiver is stored as 0, which is how records sent to a phone number are
            // written. The content is the topic followed by a fixed suffix, and the method returns
            // the new row's id.
            return Db.Insert("INSERT INTO oaSMS1 (SenderID,ReceiverID,ReceiverTEL,Topic,Content,Status,Type,SendTime) VALUES (" + sender + "," + (receiver == "" ? "0" : receiver)
                + ",'" + tel + "','" + topic + "','" + topic + "内容'," + status + "," + type + ",GETDATE())");
        }

        [Fact]
        public void SmsListShowsOnlyTheUsersOwnRecords()
        {
            int a = Db.NewUser("短信甲"), b = Db.NewUser("短信乙");
            string t1 = Db.Unique("s"), t2 = Db.Unique("s"), t3 = Db.Unique("s");
            // a sends one record to a user and one to a phone number. b sends one record to a.
            int id = NewSms(a, b.ToString(), "", t1, 1, 0);
            NewSms(a, "", "13800000000", t2, 0, 1);
            NewSms(b, a.ToString(), "", t3, 1, 0);
            Site s = As(a);
            s.Get(M + "sms_list.aspx");
            Assert.Contains("sms_view.aspx?id=" + id, s.Html);
            Assert.Contains("短信乙", s.Html);
            Assert.Contains("13800000000", s.Html);
            Assert.Contains("发送成功", s.Html);
            Assert.Contains("发送失败", s.Html);
            // The record b sent to a is left out, so the list shows records by their sender.
            Assert.DoesNotContain(t3, s.Html);
        }

        [Fact]
        public void SmsViewShowsReceiverDepartmentDateAndContent()
        {
            int a = Db.NewUser("看信人");
            string t1 = Db.Unique("v"), t2 = Db.Unique("v");
            // The "<b>" in the first topic checks that the view escapes it. The second record goes
            // to a phone number with no user.
            int id = NewSms(1, a.ToString(), "", t1 + "<b>", 1, 0), tel = NewSms(1, "", "13900000000", t2, 1, 1);
            Site s = Site.LoggedIn();
            s.Get(M + "sms_view.aspx?id=" + id);
            Assert.Contains("看信人", s.Html);
            Assert.Contains("办公室", s.Html);
            Assert.Contains(t1 + "&lt;b&gt;内容", s.Html);
            Assert.Contains(DateTime.Now.ToString("yyyy-MM-dd"), s.Html);
            s.Get(M + "sms_view.aspx?id=" + tel);
            Assert.Contains("13900000000", s.Html);
            // A record without a receiving user shows the department-missing text.
            Assert.Contains("部门不存在", s.Html);
            // no id: only the heading
            s.Get(M + "sms_view.aspx");
            Assert.Contains("查看手机短信", s.Html);
            // Without an id the content label renders empty.
            Assert.Contains("lblContent\"></span>", s.Html);
        }

        [Fact]
        public void SmsManageDeletesTickedRecords()
        {
            string t1 = Db.Unique("m"), t2 = Db.Unique("m");
            NewSms(1, "1", "", t1, 1, 0);
            NewSms(1, "1", "", t2, 1, 0);
            Site s = Site.LoggedIn();
            s.Get(M + "sms_manage.aspx");
            // The CheckMeet box of t1's row is ticked, and only that record may go.
            s.Post(F(s.RowBox(t1, "CheckMeet"), "on", "Del", "删除"));
            Assert.Contains("alert('删除成功')", s.Html);
            Assert.Equal(0, Count("oaSMS1 where Topic='" + t1 + "'"));
            Assert.Equal(1, Count("oaSMS1 where Topic='" + t2 + "'"));
        }
    }
}
