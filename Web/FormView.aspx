<%@ Page Language="C#" Inherits="ZenviVia.Web.FormViewPage" %>
<!DOCTYPE html>
<html>
<head><title>员工</title></head>
<body>
<form id="Form1" runat="server">
  <asp:FormView ID="EmployeeFormView" runat="server" DataSourceID="EmployeeSource" DataKeyNames="UserID" AllowPaging="True" EmptyDataText="没有员工">
    <ItemTemplate>
      <table>
        <tr><td>用户名</td><td><%# Eval("UserName") %></td></tr>
        <tr><td>姓名</td><td><%# Eval("TrueName") %></td></tr>
        <tr><td>部门</td><td><%# Eval("DepartmentName") %></td></tr>
        <tr><td>Email</td><td><%# Eval("Email") %></td></tr>
      </table>
    </ItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="EmployeeSource" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT u.UserID, u.UserName, u.TrueName, u.Email, d.DepartmentName FROM oaUsers u LEFT JOIN oaptDepartment d ON d.DepartmentCode = u.DeptCode ORDER BY u.UserID" />
</form>
</body>
</html>
