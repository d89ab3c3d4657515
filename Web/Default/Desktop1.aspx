<%@ Page Language="C#" Inherits="ZenviVia.Web.transformernotify" %>
<!DOCTYPE html>
<html>
<head><title>通知数据转换</title></head>
<body>
<form id="form1" runat="server">
  <asp:Button ID="Button1" runat="server" Text="生成所有员工通知流程" OnClick="Button1_Click" />
</form>
</body>
</html>
