<%@ Page Language="C#" Inherits="ZenviVia.Web.Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>办公自动化系统 - 登录</title></head>
<body>
<form id="form1" runat="server">
  <h2>办公自动化系统</h2>
  <p>用户名：<asp:TextBox ID="txtUserName" runat="server" /></p>
  <p>密　码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
  <p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></p>
  <p><asp:Label ID="lblInfo" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
