<%@ Page Language="C#" Inherits="ZenviVia.Web.document.view_doc" EnableEventValidation="false" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head><title>查看公文</title>
<script type="text/javascript">
function addTo(prefix, listId) {
  var o = document.getElementById(listId).options[document.getElementById(listId).selectedIndex];
  if (!o || !o.value || o.value == '0') return;
  var ids = document.getElementById('ToIDS'), names = document.getElementById('ToIDSValue');
  ids.value += (ids.value ? ',' : '') + prefix + o.value;
  names.value += (names.value ? ',' : '') + o.text;
}
function clearTo() { document.getElementById('ToIDS').value = ''; document.getElementById('ToIDSValue').value = ''; }
function chkform() { if (!document.getElementById('ToIDS').value) { alert('请选择转发对象'); return false; } return true; }
function chkcomment() { return true; }
</script>
</head>
<body>
<form id="aspnetform" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<h3><asp:Label ID="lblSubject" runat="server" /></h3>
<p><asp:Label ID="lblSenderInfo" runat="server" /></p>
<p><asp:Label ID="lblRevertInfo" runat="server" /></p>
<div><asp:Label ID="lblContent" runat="server" /></div>
<h4>讨论</h4>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无回复">
  <Columns><asp:BoundField DataField="UserName" HeaderText="回复人" /><asp:BoundField DataField="DeptName" HeaderText="部门" />
    <asp:BoundField DataField="CommentContent" HeaderText="内容" /><asp:BoundField DataField="AddDate" HeaderText="时间" /></Columns>
</asp:GridView>
<div id="proposal"><h4>转发意见</h4>
<asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false">
  <Columns><asp:BoundField DataField="UserName" HeaderText="转发人" /><asp:BoundField DataField="DeptName" HeaderText="部门" />
    <asp:BoundField DataField="CommentContent" HeaderText="意见" /><asp:BoundField DataField="AddDate" HeaderText="时间" /></Columns>
</asp:GridView></div>
<div id="trl">转发给：
  <asp:DropDownList ID="DdlCompy" runat="server" /><input id="Button4" runat="server" type="button" value="添加公司" onclick="addTo('com','DdlCompy')" />
  <asp:DropDownList ID="DdlDept" runat="server" /><input id="Button3" runat="server" type="button" value="添加部门" onclick="addTo('dep','DdlDept')" />
  <asp:DropDownList ID="DropDownList3" runat="server" /><input id="Button5" runat="server" type="button" value="添加人员" onclick="addTo('','DropDownList3')" />
  <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DdlCompy" Category="Company" PromptText="请选择公司" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DdlDept" ParentControlID="DdlCompy" Category="Dept" PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod2" />
  <cc1:CascadingDropDown ID="CascadingDropDown3" runat="server" TargetControlID="DropDownList3" ParentControlID="DdlDept" Category="User" PromptText="请选择人员" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownPersonMethod" />
  <br /><input id="ToIDS" runat="server" type="hidden" /><input id="ToIDSValue" runat="server" type="text" readonly="readonly" size="60" />
  <input id="Button1" runat="server" type="button" value="清空" onclick="clearTo()" />
  <input id="Button2" runat="server" type="button" value="关闭" onclick="window.close()" />
</div>
<p><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
<p><asp:CheckBox ID="chkIsSMS" runat="server" Text="短信通知" />
  <asp:Button ID="btnKnowed" runat="server" Text="已阅" OnClick="btnKnowed_Click" />
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" /></p>
</form>
</body>
</html>
