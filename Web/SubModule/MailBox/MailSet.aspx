<%@ Page Language="C#" MasterPageFile="~/ZenviViaWeb.Master" Inherits="ZenviVia.Web.SubModule.MailBox.MailSet" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <p>邮件地址：<asp:TextBox ID="TextBox1" runat="server" /></p>
  <p>邮箱密码：<asp:TextBox ID="TextBox2" runat="server" TextMode="Password" /></p>
  <p>SMTP服务器：<asp:TextBox ID="TextBox3" runat="server" /></p>
  <p>POP3服务器：<asp:TextBox ID="TextBox4" runat="server" /></p>
  <p>登录用户名：<asp:TextBox ID="TextBox5" runat="server" /></p>
  <p><asp:CheckBox ID="CheckBox1" runat="server" Text="设为默认邮箱" /></p>
  <asp:Button ID="NewMailSet" runat="server" Text="保存" OnClick="NewMailSet_Click" />
</asp:Content>
