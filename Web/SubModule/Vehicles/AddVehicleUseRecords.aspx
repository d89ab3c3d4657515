<%@ Page Language="C#" Inherits="SubModule_Vehicles_AddVehicleUseRecords" %>
<!DOCTYPE html>
<html>
<head><title>用车申请</title></head>
<body>
<form id="form1" runat="server">
  <table>
    <tr><td>车牌号</td><td><asp:TextBox ID="txtVehicleLicenses" runat="server" /></td></tr>
    <tr><td>目的地</td><td><asp:TextBox ID="txtDestination" runat="server" /></td></tr>
    <tr><td>出发时间</td><td><asp:TextBox ID="txtBeginDate" runat="server" /></td></tr>
    <tr><td>返回时间</td><td><asp:TextBox ID="txtEndDate" runat="server" /></td></tr>
    <tr><td>用车类型</td><td><asp:DropDownList ID="sltDriveType" runat="server">
      <asp:ListItem>请选择</asp:ListItem><asp:ListItem>公用</asp:ListItem><asp:ListItem>私用</asp:ListItem>
    </asp:DropDownList></td></tr>
    <tr><td>申请人</td><td><asp:TextBox ID="txtUserName" runat="server" /><input type="hidden" id="txtUserID" runat="server" /></td></tr>
    <tr><td>备用申请人</td><td><asp:TextBox ID="txtUserName2nd" runat="server" /><input type="hidden" id="txtUserID2nd" runat="server" /></td></tr>
    <tr><td>驾驶员</td><td><asp:TextBox ID="txtDriverName" runat="server" /><input type="hidden" id="txtDriverID" runat="server" /></td></tr>
    <tr><td>备用驾驶员</td><td><asp:TextBox ID="txtDriver2Name" runat="server" /><input type="hidden" id="txtDriverID2" runat="server" /></td></tr>
    <tr><td>使用原因</td><td><asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td>公里数</td><td><asp:TextBox ID="txtKMNumber" runat="server" /></td></tr>
    <tr><td>费用</td><td><asp:TextBox ID="txtExpenseCosts" runat="server" /></td></tr>
    <tr><td>备注</td><td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td></td><td><asp:PlaceHolder ID="PlaceHolder1" runat="server" /></td></tr>
  </table>
</form>
</body>
</html>
