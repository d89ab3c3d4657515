<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Info.List" EnableEventValidation="false" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head><title>员工档案</title>
<script type="text/javascript">
function check() { if (!document.getElementById('DdlCompy').value) { alert('请选择公司'); return false; } return true; }
function check2() { var u = document.getElementById('DropDownList3').value; if (!u || u == '0') { alert('请选择人员'); return false; } return true; }
</script>
</head>
<body>
<form id="Form1" runat="server">
  <uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Info_List" />
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  公司 <asp:DropDownList ID="DdlCompy" runat="server" />
  部门 <asp:DropDownList ID="DdlDept" runat="server" />
  人员 <asp:DropDownList ID="DropDownList3" runat="server" />
  <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DdlCompy" Category="Company" PromptText="请选择公司"
    ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DdlDept" ParentControlID="DdlCompy" Category="Dept"
    PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod2" />
  <cc1:CascadingDropDown ID="CascadingDropDown3" runat="server" TargetControlID="DropDownList3" ParentControlID="DdlDept" Category="Person"
    PromptText="请选择人员" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownPersonMethod" />
  <asp:Button ID="Button2" runat="server" Text="查询" OnClick="btnSearch_Click" />
  <asp:Button ID="btnAdd" runat="server" Text="添加档案" OnClick="btnAdd_Click" />
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" DataKeyNames="InfoID"
    OnPageIndexChanging="GridView1_PageIndexChanging" EmptyDataText="没有档案">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckMeet" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="编号" DataField="ItemNo" />
      <asp:HyperLinkField HeaderText="姓名" DataTextField="Name" DataNavigateUrlFields="InfoID" DataNavigateUrlFormatString="View.aspx?id={0}" />
      <asp:BoundField HeaderText="部门" DataField="Bumen" />
      <asp:BoundField HeaderText="职务" DataField="zhiwu" />
      <asp:HyperLinkField Text="修改" DataNavigateUrlFields="InfoID" DataNavigateUrlFormatString="New.aspx?id={0}" />
    </Columns>
  </asp:GridView>
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
</form>
</body>
</html>
