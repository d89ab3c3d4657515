<%@ Page Language="C#" Inherits="SubModule_Assets_AssetsClassManage" %>
<!DOCTYPE html>
<html>
<head><title>资产分类</title></head>
<body>
<form id="form1" runat="server">
  新分类 <asp:TextBox ID="NewCustomerType" runat="server" />
  <asp:Button ID="AddAssetsClass" runat="server" Text="添加" />
  <asp:Label ID="ShowResult" runat="server" ForeColor="Red" />
</form>
</body>
</html>
