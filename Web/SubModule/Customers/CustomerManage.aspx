<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Customers.CustomerManage" %>
<!DOCTYPE html>
<html>
<head><title>客户列表</title></head>
<body>
<form id="form1" runat="server">
  <a href="AddCustomer.aspx">添加客户</a>
  <asp:GridView ID="CustomersList" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="False" AllowPaging="True" PageSize="15"
    Width="100%" OnPageIndexChanging="CustomersList_PageIndexChanging" EmptyDataText="没有客户">
    <Columns>
      <asp:BoundField DataField="CustomerID" HeaderText="编号" />
      <asp:BoundField DataField="CustomerName" HeaderText="客户名称" />
      <asp:BoundField DataField="CustomerType" HeaderText="类型" />
      <asp:BoundField DataField="CustomerIndustory" HeaderText="行业" />
      <asp:BoundField DataField="CustomerState" HeaderText="状态" />
      <asp:BoundField DataField="CustomerTel" HeaderText="电话" />
      <asp:HyperLinkField Text="修改" DataNavigateUrlFields="CustomerID" DataNavigateUrlFormatString="ModifyInfo.aspx?ID={0}" />
    </Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT * FROM oaCustomers WHERE 1=1 order by customerid desc" />
</form>
</body>
</html>
