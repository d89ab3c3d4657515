<%@ Page Language="C#" Inherits="contract_view" %>
<!DOCTYPE html>
<html>
<head><title>劳动合同</title></head>
<body>
<form id="form1" runat="server">
  <asp:FormView ID="FormView1" runat="server" DataKeyNames="ContractID" DataSourceID="SqlDataSource1" AllowPaging="true">
    <ItemTemplate>
      <table>
        <tr><td>合同编号</td><td><%# Eval("ContractNo") %></td></tr>
        <tr><td>员工</td><td><%# Eval("TrueName") %></td></tr>
        <tr><td>合同类型</td><td><%# Eval("ContractType") %></td></tr>
        <tr><td>开始日期</td><td><%# Eval("BeginDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>结束日期</td><td><%# Eval("EndDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>备注</td><td><%# Eval("Remarks") %></td></tr>
      </table>
    </ItemTemplate>
    <EmptyDataTemplate>没有劳动合同</EmptyDataTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT c.*, u.TrueName FROM oaContract c LEFT JOIN oaUsers u ON u.UserID = c.UserID ORDER BY c.ContractID DESC" />
</form>
</body>
</html>
