<%@ Page Language="C#" Inherits="SubModule_Process_AddAffairs" %>
<!DOCTYPE html>
<html>
<head><title>新增事务</title></head>
<body>
<form id="form1" runat="server">
  <asp:Button ID="SaveDriverInfo" runat="server" Text="保存" />
  <asp:Label ID="ShowError" runat="server" ForeColor="Red" />
</form>
</body>
</html>
