<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.AddVehicleInsurance" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加车辆投保信息</title>
<script type="text/javascript">
function pickUser(id, name) {
  var r = window.showModalDialog ? window.showModalDialog('/TreeViewTest.aspx', '', 'dialogWidth:300px;dialogHeight:500px') : null;
  if (r) { document.getElementById(id).value = r[0]; document.getElementById(name).value = r[1]; }
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>日期格式 2026-01-31；投保人可选择用户或直接填写。</p>
  <table>
    <tr><td>车牌号码</td><td><asp:DropDownList ID="_LicensePlateNumber" runat="server" /></td></tr>
    <tr><td>车辆型号</td><td><asp:TextBox ID="_VehicleModel" runat="server" /></td></tr>
    <tr><td>被保险人</td><td><asp:TextBox ID="_PersonInsured" runat="server" /></td></tr>
    <tr><td>保险类型</td><td><asp:DropDownList ID="_InsuranceType" runat="server" Visible="false"><asp:ListItem Value="1">车辆损失险</asp:ListItem><asp:ListItem Value="2">第三者责任险</asp:ListItem><asp:ListItem Value="3">盗抢险</asp:ListItem><asp:ListItem Value="4">车上座位责任险</asp:ListItem><asp:ListItem Value="5">玻璃单独碎险</asp:ListItem><asp:ListItem Value="6">自燃险</asp:ListItem><asp:ListItem Value="7">划痕险</asp:ListItem><asp:ListItem Value="8">不计免赔率</asp:ListItem><asp:ListItem Value="9">不计免赔额</asp:ListItem><asp:ListItem Value="10">强制险</asp:ListItem><asp:ListItem Value="11">相关附加险</asp:ListItem></asp:DropDownList><asp:TextBox ID="_InsuranceType2" runat="server" /></td></tr>
    <tr><td>保险公司</td><td><asp:TextBox ID="_InsuranceCompany" runat="server" /></td></tr>
    <tr><td>保单号</td><td><asp:TextBox ID="_PolicyNumber" runat="server" /></td></tr>
    <tr><td>投保日期</td><td><asp:TextBox ID="_InsuranceDate" runat="server" /></td></tr>
    <tr><td>到期日期</td><td><asp:TextBox ID="_ExpireDate" runat="server" /></td></tr>
    <tr><td>投保金额*</td><td><asp:TextBox ID="_InsuredAmount" runat="server" /></td></tr>
    <tr><td>投保人</td><td><asp:TextBox ID="_PolicyHolderName" runat="server" /><input type="hidden" id="_PolicyHolder" runat="server" value="0" /> <a href="javascript:pickUser('_PolicyHolder','_PolicyHolderName')">选择用户</a></td></tr>
    <tr><td>行驶区域</td><td><asp:TextBox ID="_TravelRegion" runat="server" /></td></tr>
    <tr><td>服务电话</td><td><asp:TextBox ID="_ServicePhone" runat="server" /></td></tr>
    <tr><td>到期提醒</td><td><asp:CheckBox ID="_IsExpireAlert" runat="server" Text="到期前7天提醒" /></td></tr>
  </table>
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" />
  <a href="ManageVehicleInsurance.aspx">返回投保列表</a>
</form>
</body>
</html>
