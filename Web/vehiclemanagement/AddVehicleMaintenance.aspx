<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.AddVehicleMaintenance" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加车辆维修记录</title>
<script type="text/javascript">
function pickUser(id, name) {
  var r = window.showModalDialog ? window.showModalDialog('/TreeViewTest.aspx', '', 'dialogWidth:300px;dialogHeight:500px') : null;
  if (r) { document.getElementById(id).value = r[0]; document.getElementById(name).value = r[1]; }
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>日期格式 2026-01-31；标 * 的位置填写数字。</p>
  <table>
    <tr><td>车牌号码</td><td><asp:DropDownList ID="_LicensePlateNumber" runat="server" DataSourceID="SqlDataSource1" DataTextField="LicensePlateNumber" DataValueField="PKID" /></td></tr>
    <tr><td>行驶里程*</td><td><asp:TextBox ID="_Mileage" runat="server" /></td></tr>
    <tr><td>维修日期</td><td><asp:TextBox ID="_RepairDate" runat="server" /></td></tr>
    <tr><td>维修类型</td><td><asp:DropDownList ID="_RepairType" runat="server"><asp:ListItem Value="1">大修</asp:ListItem><asp:ListItem Value="2">整修</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>维修部位</td><td><asp:TextBox ID="_RepairPart" runat="server" /></td></tr>
    <tr><td>更换部件</td><td><asp:TextBox ID="_ReplacedPart" runat="server" /></td></tr>
    <tr><td>维修厂</td><td><asp:TextBox ID="_MaintenanceCompany" runat="server" /></td></tr>
    <tr><td>维修厂地址</td><td><asp:TextBox ID="_MaintenanceCompanyAddress" runat="server" /></td></tr>
    <tr><td>联系电话</td><td><asp:TextBox ID="_ContactTelNumber" runat="server" /></td></tr>
    <tr><td>联系人</td><td><asp:TextBox ID="_ContactPersonName" runat="server" /><input type="hidden" id="_ContactPerson" runat="server" value="0" /> <a href="javascript:pickUser('_ContactPerson','_ContactPersonName')">选择用户</a></td></tr>
    <tr><td>费用明细</td><td><asp:TextBox ID="_DetailsOfCharges" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
    <tr><td>配件数量*</td><td><asp:TextBox ID="_RepairPartNumber" runat="server" /></td></tr>
    <tr><td>单价*</td><td><asp:TextBox ID="_UnitPrice" runat="server" /></td></tr>
    <tr><td>总金额*</td><td><asp:TextBox ID="_TotalMount" runat="server" /></td></tr>
    <tr><td>备注</td><td><asp:TextBox ID="_Remarks" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
  </table>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT PKID, LicensePlateNumber FROM oaVehicleProfile1 ORDER BY PKID DESC" />
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
  <a href="ManageVehicleMaintenance.aspx">返回维修列表</a>
</form>
</body>
</html>
