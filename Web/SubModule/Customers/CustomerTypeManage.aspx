<%@ Page Language="C#" Inherits="SubModule_Customers_CustomerTypeManage" %>
<!DOCTYPE html>
<html>
<head><title>客户类型</title></head>
<body>
<form id="form1" runat="server">
  <asp:Panel ID="Panel1" runat="server">
    新类型 <asp:TextBox ID="NewCustomerType" runat="server" />
    <asp:Button ID="AddCustomerType" runat="server" Text="添加" OnClick="AddCustomerType_Click" />
    <asp:Label ID="ShowResult" runat="server" ForeColor="Red" />
  </asp:Panel>
  <asp:GridView ID="CustomerTypeList" runat="server" AutoGenerateColumns="False" Width="300">
    <Columns>
      <asp:BoundField DataField="CustomerTypeID" HeaderText="编号" />
      <asp:BoundField DataField="CustomerTypeName" HeaderText="客户类型" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
