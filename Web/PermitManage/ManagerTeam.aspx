<%@ Page Language="C#" Inherits="ZenviVia.Web.PermitManage.ManagerTeam" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>权限用户</title></head>
<body>
<form id="form1" runat="server">
  <p>权限：<asp:DropDownList ID="DropDownList1" runat="server" DataSourceID="SqlDataSource1" DataTextField="PermitName" DataValueField="PermitCode" />
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
      SelectCommand="SELECT [PermitCode], [PermitName] FROM [oaptPermit] ORDER BY [ModuleCode], [PermitCode]" />
    <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
  <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource2" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField DataField="TrueName" HeaderText="姓名" />
      <asp:BoundField DataField="UserID" HeaderText="用户ID" />
      <asp:BoundField DataField="DeptCode" HeaderText="部门" />
      <asp:BoundField DataField="companycode" HeaderText="公司" />
    </Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT [TrueName], u.[UserID],[DeptCode] ,companycode FROM [oaUsers] as u Inner join oaptUserPermit as p on p.userid=u.userid inner join oaptDepartment as d on u.deptcode=d.departmentcode  WHERE (PermitCode Like  @SelPermitCode + ',%' or PermitCode Like  '%,' + @SelPermitCode + ',%' or  PermitCode Like  '%,' + @SelPermitCode or  PermitCode Like  '%,' + @SelPermitCode + ',')">
    <SelectParameters><asp:ControlParameter Name="SelPermitCode" ControlID="DropDownList1" PropertyName="SelectedValue" /></SelectParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
