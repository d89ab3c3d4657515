<%@ Page Language="C#" Inherits="ZenviVia.Web.TreeView" %>
<!DOCTYPE html>
<html>
<head><title>选择部门</title></head>
<body>
<form id="form1" runat="server">
  <asp:TreeView ID="TreeView1" runat="server" />
</form>
</body>
</html>
