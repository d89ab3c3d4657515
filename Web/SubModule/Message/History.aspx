<%@ Page Language="C#" MasterPageFile="~/ZenviViaWeb.Master" Inherits="ZenviVia.Web.SubModule.Message.History" Title="消息历史" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<p><asp:Button ID="Button2" runat="server" Text="收到的消息" OnClick="Button2_Click" /> <asp:Button ID="Button3" runat="server" Text="发出的消息" OnClick="Button3_Click" /> <asp:Button ID="Button4" runat="server" Text="全部消息" OnClick="Button4_Click" /></p>
<asp:GridView ID="GridViewHis" runat="server" AutoGenerateColumns="false" DataKeyNames="SMSID" DataSourceID="SqlDataSource1" EmptyDataText="没有消息">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckRow" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="SenderName" HeaderText="发送人" />
    <asp:BoundField DataField="ReceiverName" HeaderText="接收人" />
    <asp:TemplateField HeaderText="主题"><ItemTemplate><%# ShowTopic(Eval("Topic"), Eval("IsRead"), Eval("SenderUserName")) %></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="Content" HeaderText="内容" />
    <asp:BoundField DataField="SendTime" HeaderText="时间" />
    <asp:TemplateField HeaderText="状态"><ItemTemplate><%# IsView(Eval("ReadState")) %></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<p><asp:Button ID="Button5" runat="server" Text="删除" Visible="false" OnClick="Button5_Click" /></p>
<asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" CancelSelectOnNullParameter="false"
  SelectCommand="SELECT s.SMSID, s.Topic, s.Content, s.SendTime, s.IsRead, CASE s.IsRead WHEN 1 THEN '已读' ELSE '未读' END AS ReadState, a.TrueName AS SenderName, a.UserName AS SenderUserName, b.TrueName AS ReceiverName FROM oaSMS s LEFT JOIN oaUsers a ON a.UserID = s.SenderID LEFT JOIN oaUsers b ON b.UserID = s.ReceiverID WHERE s.ReceiverID = @uid OR s.SenderID = @usid OR s.SenderID = @tuid OR s.ReceiverID = @tuid ORDER BY s.SMSID DESC">
  <SelectParameters>
    <asp:QueryStringParameter Name="uid" QueryStringField="uid" />
    <asp:QueryStringParameter Name="usid" QueryStringField="usid" />
    <asp:QueryStringParameter Name="tuid" QueryStringField="tuid" />
  </SelectParameters>
</asp:SqlDataSource>
<asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
  SelectCommand="SELECT s.SMSID, s.Topic, s.Content, s.SendTime, s.IsRead, CASE s.IsRead WHEN 1 THEN '已读' ELSE '未读' END AS ReadState, a.TrueName AS SenderName, a.UserName AS SenderUserName, b.TrueName AS ReceiverName FROM oaSMS s LEFT JOIN oaUsers a ON a.UserID = s.SenderID LEFT JOIN oaUsers b ON b.UserID = s.ReceiverID WHERE (s.SenderID = @uid AND s.ReceiverID = @usid) OR (s.SenderID = @usid AND s.ReceiverID = @uid) ORDER BY s.SMSID DESC">
  <SelectParameters>
    <asp:QueryStringParameter Name="uid" QueryStringField="uid" />
    <asp:QueryStringParameter Name="usid" QueryStringField="usid" />
  </SelectParameters>
</asp:SqlDataSource>
<h4>好友对话</h4>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="FriendID" DataSourceID="SqlDataSource3" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
  <Columns>
    <asp:BoundField DataField="TrueName" HeaderText="好友" />
    <asp:CommandField ShowSelectButton="true" SelectText="查看对话" />
  </Columns>
</asp:GridView>
<asp:SqlDataSource ID="SqlDataSource3" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
  SelectCommand="SELECT f.FriendID, u.TrueName FROM oaFriends f INNER JOIN oaUsers u ON u.UserID = f.FriendID WHERE f.UserID = @UserID ORDER BY f.ID">
  <SelectParameters>
    <asp:SessionParameter Name="UserID" SessionField="userid" />
  </SelectParameters>
</asp:SqlDataSource>
</asp:Content>
