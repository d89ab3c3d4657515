<%@ Page Language="C#" MasterPageFile="~/ZenviViaWeb.Master" Inherits="ZenviVia.Web.SubModule.Message.Send" Title="发送消息" EnableEventValidation="false" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<script type="text/javascript">
function addTo() {
  var l = document.getElementById('<%= DropDownList3.ClientID %>'), i = document.getElementById('<%= ToIDS.ClientID %>'), n = document.getElementById('<%= ToIDSValue.ClientID %>');
  if (!l.value || l.value == '0') return;
  i.value += (i.value ? ',' : '') + l.value; n.value += (n.value ? ',' : '') + l.options[l.selectedIndex].text;
}
function clearTo() { document.getElementById('<%= ToIDS.ClientID %>').value = ''; document.getElementById('<%= ToIDSValue.ClientID %>').value = ''; }
</script>
<asp:Panel ID="SendMsgPanel" runat="server">
  <p>收件人：<asp:DropDownList ID="DdlCompy" runat="server" /> <asp:DropDownList ID="DdlDept" runat="server" /> <asp:DropDownList ID="DropDownList3" runat="server" />
    <input id="Button1" runat="server" type="button" value="添加" onclick="addTo()" /> <input id="Button2" runat="server" type="button" value="清空" onclick="clearTo()" /></p>
  <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DdlCompy" Category="Company" PromptText="请选择公司" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DdlDept" ParentControlID="DdlCompy" Category="Dept" PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown3" runat="server" TargetControlID="DropDownList3" ParentControlID="DdlDept" Category="Person" PromptText="请选择人员" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownPersonMethod" />
  <input id="ToIDS" runat="server" type="hidden" />
  <p>发送给：<input id="ToIDSValue" runat="server" type="text" readonly="readonly" size="60" /></p>
  <p>主题：<asp:TextBox ID="Topic" runat="server" Width="400" /></p>
  <p>内容：<asp:TextBox ID="Contxt" runat="server" TextMode="MultiLine" Rows="6" Width="400" /></p>
  <p><asp:Button ID="SendMsgButton" runat="server" Text="发送" OnClick="SendMsgButton_Click" /></p>
</asp:Panel>
</asp:Content>
