<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Message.MessageBox" EnableEventValidation="false" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新消息</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<script type="text/javascript">
function addTo() {
  var l = document.getElementById('DropDownList3'), i = document.getElementById('ToIDS'), n = document.getElementById('ToIDSValue');
  if (!l.value || l.value == '0') return;
  i.value += (i.value ? ',' : '') + l.value; n.value += (n.value ? ',' : '') + l.options[l.selectedIndex].text;
}
function clearTo() { document.getElementById('ToIDS').value = ''; document.getElementById('ToIDSValue').value = ''; }
</script>
<p><asp:Button ID="Button4" runat="server" Text="新消息" OnClick="Button4_Click" /> <asp:Button ID="Button3" runat="server" Text="已读消息" OnClick="Button3_Click" /></p>
<asp:GridView ID="GridViewBox" runat="server" AutoGenerateColumns="false" DataKeyNames="SMSID,SenderID" OnSelectedIndexChanged="GridViewBox_SelectedIndexChanged" EmptyDataText="没有新消息">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckBoxMsg" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="Topic" HeaderText="主题" />
    <asp:BoundField DataField="Content" HeaderText="内容" />
    <asp:BoundField DataField="SenderID" HeaderText="发送人编号" />
    <asp:BoundField DataField="SenderName" HeaderText="发送人" />
    <asp:BoundField DataField="SendTime" HeaderText="发送时间" />
    <asp:CommandField ShowSelectButton="true" SelectText="加为好友" />
  </Columns>
</asp:GridView>
<asp:GridView ID="GridViewOld" runat="server" AutoGenerateColumns="false" DataKeyNames="SMSID,SenderID">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckOld" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="Topic" HeaderText="主题" />
    <asp:BoundField DataField="Content" HeaderText="内容" />
    <asp:BoundField DataField="SenderName" HeaderText="发送人" />
    <asp:BoundField DataField="SendTime" HeaderText="发送时间" />
  </Columns>
</asp:GridView>
<p><asp:Button ID="ButtonDel" runat="server" Text="删除" OnClick="ButtonDel_Click" /></p>
<asp:Panel ID="SendMsgPanel" runat="server">
  <p>回复勾选的发送人，另加：<asp:DropDownList ID="DdlCompy" runat="server" /> <asp:DropDownList ID="DdlDept" runat="server" /> <asp:DropDownList ID="DropDownList3" runat="server" />
    <input id="Button1" runat="server" type="button" value="添加" onclick="addTo()" /> <input id="Button2" runat="server" type="button" value="清空" onclick="clearTo()" /></p>
  <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DdlCompy" Category="Company" PromptText="请选择公司" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DdlDept" ParentControlID="DdlCompy" Category="Dept" PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown3" runat="server" TargetControlID="DropDownList3" ParentControlID="DdlDept" Category="Person" PromptText="请选择人员" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownPersonMethod" />
  <input id="ToIDS" runat="server" type="hidden" />
  <p>另发给：<input id="ToIDSValue" runat="server" type="text" readonly="readonly" size="60" /></p>
  <p>主题：<asp:TextBox ID="Topic" runat="server" Width="400" /></p>
  <p>内容：<asp:TextBox ID="Contxt" runat="server" TextMode="MultiLine" Rows="6" Width="400" /></p>
  <p><asp:Button ID="SendMsgButton" runat="server" Text="回复" OnClick="SendMsgButton_Click" /></p>
</asp:Panel>
</form>
</body>
</html>
