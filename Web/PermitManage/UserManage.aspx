<%@ Page Language="C#" Inherits="ZenviVia.Web.PermitManage.UserManage" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>用户权限</title></head>
<body>
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="UserManage" />
<form id="form1" runat="server">
  <table><tr><td valign="top">
    <asp:GridView ID="GridViewUser" runat="server" DataSourceID="SqlDataSource2" DataKeyNames="PermitCode" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckRow" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="PermitName" HeaderText="权限" />
      </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
      SelectCommand="SELECT [PermitCode], [PermitName] FROM [oaptPermit] ORDER BY [ModuleCode], [PermitCode]" />
  </td><td valign="top">
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="UserID" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckUser" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="UserName" HeaderText="用户名" />
        <asp:BoundField DataField="TrueName" HeaderText="姓名" />
      </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
      SelectCommand="SELECT [UserID], [UserName], [TrueName] FROM [oaUsers] WHERE [isDel] = 0 ORDER BY [UserID]" />
  </td></tr></table>
  <asp:Button ID="ButtonNew" runat="server" Text="添加权限" OnClick="ButtonNew_Click" />
</form>
</body>
</html>
