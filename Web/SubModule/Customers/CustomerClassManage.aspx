<%@ Page Language="C#" Inherits="SubModule_Customers_CustomerClassManage" %>
<!DOCTYPE html>
<html>
<head><title>客户分类</title></head>
<body>
<form id="form1" runat="server">
  新分类 <asp:TextBox ID="CustomerName" runat="server" />
  <asp:Button ID="SaveInfo" runat="server" Text="添加" />
  <asp:Label ID="ShowError" runat="server" ForeColor="Red" />
</form>
</body>
</html>
