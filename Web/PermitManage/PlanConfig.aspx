<%@ Page Language="C#" Inherits="ZenviVia.Web.PermitManage.PlanConfig" EnableEventValidation="false" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head><title>计划查看范围</title>
<script type="text/javascript">
function iCheckAll(all) {
  var c = document.getElementsByName('chkpermit');
  for (var i = 0; i < c.length; i++) c[i].checked = all.checked;
}
function savechk() {
  var c = document.getElementsByName('chkpermit'), per = '', q = location.search;
  for (var i = 0; i < c.length; i++) if (c[i].checked) per += c[i].value + ',';
  q = q.replace(/[?&]userper=[^&]*/, '');
  location.href = 'PlanConfig.aspx' + (q ? q + '&' : '?') + 'userper=' + per;
}
</script>
</head>
<body>
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="PlanConfig" />
<form id="Form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  用户：<asp:DropDownList ID="DdlCompy" runat="server" /> <asp:DropDownList ID="DdlDept" runat="server" /> <asp:DropDownList ID="DropDownList3" runat="server" />
  <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DdlCompy" Category="Company" PromptText="请选择公司"
    ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DdlDept" ParentControlID="DdlCompy" Category="Dept" PromptText="请选择部门"
    ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod2" />
  <cc1:CascadingDropDown ID="CascadingDropDown3" runat="server" TargetControlID="DropDownList3" ParentControlID="DdlDept" Category="User"
    ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownPersonMethod" />
  范围：<asp:DropDownList ID="SelPart" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SelPart_OnSelected">
    <asp:ListItem Value="0" Text="请选择" /><asp:ListItem Value="1" Text="公司" /><asp:ListItem Value="2" Text="部门" /><asp:ListItem Value="3" Text="员工" />
  </asp:DropDownList>
  <asp:DropDownList ID="DropDownList1" runat="server" Visible="false" /> <asp:DropDownList ID="DropDownList2" runat="server" Visible="false" />
  <asp:Button ID="Button1" runat="server" Text="列出" Visible="false" OnClick="Dept_OnSelected" />
  <cc1:CascadingDropDown ID="CascadingDropDown4" runat="server" TargetControlID="DropDownList1" Category="Company"
    ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod3" />
  <cc1:CascadingDropDown ID="CascadingDropDown5" runat="server" TargetControlID="DropDownList2" ParentControlID="DropDownList1" Category="Dept"
    ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod" />
  <div id="MenuView" runat="server"><%= OutMenu() %></div>
</form>
</body>
</html>
