<%@ Page Language="C#" Inherits="ZenviVia.Web.PermitManage.NewRole" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新建角色</title></head>
<body>
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="NewRole" />
<form id="form1" runat="server">
  <p>类型：<asp:DropDownList ID="DListType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DListType_SelectedIndexChanged">
      <asp:ListItem Value="1" Text="角色" /><asp:ListItem Value="2" Text="职位" /><asp:ListItem Value="3" Text="项目" />
    </asp:DropDownList></p>
  <p>名称：<asp:TextBox ID="TextRoleName" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextRoleName" ErrorMessage="请输入名称" ValidationGroup="create" />
    说明：<asp:TextBox ID="TextDesc" runat="server" />
    <asp:Button ID="ButtonCreate" runat="server" Text="新建" ValidationGroup="create" OnClick="ButtonCreate_Click" /></p>
  <asp:Panel ID="Panel1" runat="server">
    <p><asp:Label ID="Label1" runat="server" />：<asp:DropDownList ID="ListRole" runat="server" />
      <asp:Button ID="Button1" runat="server" Text="查看权限" OnClick="Button1_Click" /></p>
    <asp:GridView ID="GridViewUser" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="PermitCode" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckRow" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="PermitName" HeaderText="权限" />
        <asp:BoundField DataField="LinkUrl" HeaderText="页面" />
      </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
      SelectCommand="SELECT [PermitCode], [PermitName], [LinkUrl] FROM [oaptPermit] ORDER BY [ModuleCode], [PermitCode]" />
    <asp:Button ID="ButtonRoleOK" runat="server" Text="授予权限" OnClick="ButtonRoleOK_Click" />
  </asp:Panel>
</form>
</body>
</html>
