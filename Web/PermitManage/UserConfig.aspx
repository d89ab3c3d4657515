<%@ Page Language="C#" Inherits="ZenviVia.Web.PermitManage.UserConfig" MasterPageFile="~/ZenviViaWeb.Master" Title="用户配置" EnableEventValidation="false" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="UserConfig" />
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<script type="text/javascript">
function addUser() {
  var l = document.getElementById('<%= DropDownList3.ClientID %>'), ids = document.getElementById('<%= ToIDS.ClientID %>'), names = document.getElementById('<%= ToIDSValue.ClientID %>');
  if (!l.value || l.value == '0') return;
  ids.value += (ids.value ? ',' : '') + l.value;
  names.value += (names.value ? ',' : '') + l.options[l.selectedIndex].text;
}
function clearUsers() { document.getElementById('<%= ToIDS.ClientID %>').value = ''; document.getElementById('<%= ToIDSValue.ClientID %>').value = ''; }
</script>
<p>选择用户：<asp:DropDownList ID="DdlCompy" runat="server" /> <asp:DropDownList ID="DdlDept" runat="server" /> <asp:DropDownList ID="DropDownList3" runat="server" />
  <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DdlCompy" Category="Company" PromptText="请选择公司" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DdlDept" ParentControlID="DdlCompy" Category="Dept" PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod2" />
  <cc1:CascadingDropDown ID="CascadingDropDown3" runat="server" TargetControlID="DropDownList3" ParentControlID="DdlDept" Category="User" PromptText="请选择人员" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownPersonMethod" />
  <input id="Button1" type="button" runat="server" value="添加" onclick="addUser()" />
  <input id="Button2" type="button" runat="server" value="清空" onclick="clearUsers()" /></p>
<p>操作对象：<input id="ToIDSValue" type="text" runat="server" readonly="readonly" size="60" /><input id="ToIDS" type="hidden" runat="server" /></p>
<p>调到部门：<asp:DropDownList ID="ListDepart" runat="server" /> <asp:Button ID="ButtonDepat" runat="server" Text="调动" OnClick="ButtonDepat_Click" /></p>
<p><asp:CheckBox ID="CheckBox1" runat="server" Text="替换原有设置(不选为追加)" /></p>
<table><tr><td valign="top">
  <asp:GridView ID="GridViewRole" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="RoleCode" AutoGenerateColumns="false">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckRole" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="RoleName" HeaderText="角色" />
    </Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" SelectCommand="SELECT [RoleCode], [RoleName] FROM [oaptRole] ORDER BY [RoleCode]" />
  <asp:Button ID="ButtonSaveRole" runat="server" Text="设置角色" OnClick="ButtonSaveRole_Click" />
</td><td valign="top">
  <asp:GridView ID="GridViewPos" runat="server" DataSourceID="SqlDataSource2" DataKeyNames="PositionCode" AutoGenerateColumns="false">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckPos" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="PositionName" HeaderText="职位" />
    </Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" SelectCommand="SELECT [PositionCode], [PositionName] FROM [oaptPosition] ORDER BY [PositionCode]" />
  <asp:Button ID="ButtonSavePos" runat="server" Text="设置职位" OnClick="ButtonSavePos_Click" />
</td><td valign="top">
  <asp:GridView ID="GridViewProject" runat="server" DataSourceID="SqlDataSource3" DataKeyNames="ProjectCode" AutoGenerateColumns="false">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckProject" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="ProjectName" HeaderText="项目" />
    </Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource3" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" SelectCommand="SELECT [ProjectCode], [ProjectName] FROM [oaptProject] ORDER BY [ProjectCode]" />
  <asp:Button ID="ButtonSaveProject" runat="server" Text="设置项目" OnClick="ButtonSaveProject_Click" />
</td></tr></table>
</asp:Content>
