<%@ Page Language="C#" Inherits="SubModule_Vehicles_AddDriverInfo" %>
<!DOCTYPE html>
<html>
<head><title>驾驶员资料</title></head>
<body>
<form id="form1" runat="server">
  <table>
    <tr><td>姓名</td><td><asp:TextBox ID="txtUserName" runat="server" /><input type="hidden" id="txtUserID" runat="server" /></td></tr>
    <tr><td>工号</td><td><asp:TextBox ID="txtWorkNum" runat="server" /></td></tr>
    <tr><td>性别</td><td><asp:DropDownList ID="sltSex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>身份证号码</td><td><asp:TextBox ID="txtIDNum" runat="server" /></td></tr>
    <tr><td>学历</td><td><asp:DropDownList ID="sltAcademic" runat="server">
      <asp:ListItem>初中</asp:ListItem><asp:ListItem>高中</asp:ListItem><asp:ListItem>大学</asp:ListItem><asp:ListItem>研究生</asp:ListItem>
    </asp:DropDownList></td></tr>
    <tr><td>出生年月</td><td><asp:TextBox ID="txtBirthDate" runat="server" /></td></tr>
    <tr><td>籍贯</td><td><asp:TextBox ID="txtNativePlace" runat="server" /></td></tr>
    <tr><td>联系电话</td><td><asp:TextBox ID="txtTelNumber" runat="server" /></td></tr>
    <tr><td>移动电话</td><td><asp:TextBox ID="txtCellPhoneNum" runat="server" /></td></tr>
    <tr><td>入职日期</td><td><asp:TextBox ID="txtWorkDate" runat="server" /></td></tr>
    <tr><td>在职状态</td><td><asp:DropDownList ID="sltStaffStatus" runat="server"><asp:ListItem>在职</asp:ListItem><asp:ListItem>离职</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>驾照号码</td><td><asp:TextBox ID="txtLicensesNum" runat="server" /></td></tr>
    <tr><td>领取驾照日期</td><td><asp:TextBox ID="txtGetLicensesNum" runat="server" /></td></tr>
    <tr><td>驾照类型</td><td><asp:TextBox ID="txtMotorCycleType" runat="server" /></td></tr>
    <tr><td>驾龄</td><td><asp:DropDownList ID="sltDriveTimes" runat="server">
      <asp:ListItem>小于1年</asp:ListItem><asp:ListItem>1-3年</asp:ListItem><asp:ListItem>3-5年</asp:ListItem><asp:ListItem>5年以上</asp:ListItem>
    </asp:DropDownList></td></tr>
    <tr><td>家庭地址</td><td><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
    <tr><td>备注</td><td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td></td><td><asp:PlaceHolder ID="PlaceHolder1" runat="server" /></td></tr>
  </table>
</form>
</body>
</html>
