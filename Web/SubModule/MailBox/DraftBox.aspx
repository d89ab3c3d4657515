<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.MailBox.DraftBox" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>草稿箱</title></head>
<body>
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Mail_Draft" />
<form id="Form1" runat="server">
  <asp:GridView ID="GridViewDraft" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="MailID" AutoGenerateColumns="false">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckRow" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="MailTo" HeaderText="收件人" />
      <asp:HyperLinkField DataTextField="Subject" DataNavigateUrlFields="MailID" DataNavigateUrlFormatString="MailSend.aspx?mailid={0}" HeaderText="主题" />
    </Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT MailID, MailTo, Subject FROM oaMailBox WHERE UserID = @UserID AND MailType = 1 ORDER BY MailID DESC">
    <SelectParameters><asp:SessionParameter Name="UserID" SessionField="userid" Type="Int32" /></SelectParameters>
  </asp:SqlDataSource>
  <asp:Button ID="Button1" runat="server" Text="删除" OnClick="Button1_Click" />
</form>
</body>
</html>
