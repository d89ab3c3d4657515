<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.MailBox.MailInBox" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>收件箱</title></head>
<body>
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Mail_InBox" />
<form id="form1" runat="server">
  收取最新 <asp:TextBox ID="TextBox1" runat="server" Text="10" Width="40" /> 封
  <asp:Button ID="ButtonPop" runat="server" Text="收信" OnClick="ButtonPop_Click" />
  <asp:GridView ID="GridViewInBox" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="MessageId,MailID,MailATT"
    AutoGenerateColumns="false" OnRowDeleting="GridViewInBox_RowDeleting">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckBox" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="MailFrom" HeaderText="发件人" />
      <asp:HyperLinkField DataTextField="Subject" DataNavigateUrlFields="MailID" DataNavigateUrlFormatString="MailContent.aspx?id={0}" HeaderText="主题" />
      <asp:BoundField DataField="MailDate" HeaderText="日期" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT MailID, MessageId, MailFrom, Subject, MailDate, MailATT FROM oaMailBox WHERE UserID = @UserID AND MailType = 0 ORDER BY MailDate DESC, MailID DESC"
    DeleteCommand="DELETE FROM oaMailBox WHERE MailID = @MailID">
    <SelectParameters><asp:SessionParameter Name="UserID" SessionField="userid" Type="Int32" /></SelectParameters>
    <DeleteParameters><asp:Parameter Name="MailID" Type="Int32" /></DeleteParameters>
  </asp:SqlDataSource>
  <asp:Button ID="ButtonDel" runat="server" Text="删除" OnClick="ButtonDel_Click" />
</form>
</body>
</html>
