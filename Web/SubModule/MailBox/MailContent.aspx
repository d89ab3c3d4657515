<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.MailBox.MailContent" %>
<!DOCTYPE html>
<html>
<head><title>邮件内容</title></head>
<body>
<form id="Form1" runat="server"></form>
</body>
</html>
