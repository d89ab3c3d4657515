<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.AddVehicleAccidentReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加出险记录</title>
<script type="text/javascript">
function pickUser(id, name) {
  var r = window.showModalDialog ? window.showModalDialog('/TreeViewTest.aspx', '', 'dialogWidth:300px;dialogHeight:500px') : null;
  if (r) { document.getElementById(id).value = r[0]; document.getElementById(name).value = r[1]; }
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>日期格式 2026-01-31；驾驶员、报案人可选择用户或直接填写。</p>
  <table>
    <tr><td>出险日期</td><td><asp:TextBox ID="_AccidentDate" runat="server" /></td></tr>
    <tr><td>原因</td><td><asp:TextBox ID="_Reason" runat="server" /></td></tr>
    <tr><td>地点</td><td><asp:TextBox ID="_Place" runat="server" /></td></tr>
    <tr><td>是否处罚</td><td><asp:CheckBox ID="_IsPunish" runat="server" Text="已处罚" /></td></tr>
    <tr><td>驾驶员</td><td><asp:TextBox ID="_DriverName" runat="server" /><input type="hidden" id="_DriverID" runat="server" value="0" /> <a href="javascript:pickUser('_DriverID','_DriverName')">选择用户</a></td></tr>
    <tr><td>报案人</td><td><asp:TextBox ID="_ReporterName" runat="server" /><input type="hidden" id="_ReporterID" runat="server" value="0" /> <a href="javascript:pickUser('_ReporterID','_ReporterName')">选择用户</a></td></tr>
    <tr><td>备注</td><td><asp:TextBox ID="_Remarks" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
  </table>
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" />
  <a href="javascript:history.back()">返回</a>
</form>
</body>
</html>
