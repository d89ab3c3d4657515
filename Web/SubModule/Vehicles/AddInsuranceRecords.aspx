<%@ Page Language="C#" Inherits="SubModule_Vehicles_AddInsuranceRecords" %>
<!DOCTYPE html>
<html>
<head><title>车辆保险记录</title></head>
<body>
<form id="form1" runat="server">
  <table>
    <tr><td>车牌号</td><td><asp:TextBox ID="txtVehicleLicenses" runat="server" /></td></tr>
    <tr><td>保险类型</td><td><asp:DropDownList ID="sltInsuranceType" runat="server">
      <asp:ListItem>请选择</asp:ListItem><asp:ListItem>交强险</asp:ListItem><asp:ListItem>承运人责任险</asp:ListItem>
    </asp:DropDownList></td></tr>
    <tr><td>保险公司</td><td><asp:TextBox ID="txtInsuranceCompany" runat="server" /></td></tr>
    <tr><td>保单号</td><td><asp:TextBox ID="txtPolicyNumber" runat="server" /></td></tr>
    <tr><td>起保日期</td><td><asp:TextBox ID="txtBeginDate" runat="server" /></td></tr>
    <tr><td>到期日期</td><td><asp:TextBox ID="txtExpireDate" runat="server" /></td></tr>
    <tr><td>保险金额</td><td><asp:TextBox ID="txtInsureMoney" runat="server" /></td></tr>
    <tr><td>投保人</td><td><asp:TextBox ID="txtPolicyHolder" runat="server" /><input type="hidden" id="txtPolicyHolderID" runat="server" /></td></tr>
    <tr><td>到期提醒</td><td><asp:RadioButtonList ID="rblExpireRemind" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Selected="True">是</asp:ListItem><asp:ListItem>否</asp:ListItem>
    </asp:RadioButtonList></td></tr>
    <tr><td>备注</td><td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td></td><td><asp:PlaceHolder ID="PlaceHolder1" runat="server" /></td></tr>
  </table>
</form>
</body>
</html>
