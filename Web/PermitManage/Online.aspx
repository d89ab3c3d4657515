<%@ Page Language="C#" Inherits="ZenviVia.Web.PermitManage.Online" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>在线用户</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
