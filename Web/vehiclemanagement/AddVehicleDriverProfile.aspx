<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.AddVehicleDriverProfile" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加驾驶员</title>
<script type="text/javascript">
function pickUser(id, name) {
  var r = window.showModalDialog ? window.showModalDialog('/TreeViewTest.aspx', '', 'dialogWidth:300px;dialogHeight:500px') : null;
  if (r) { document.getElementById(id).value = r[0]; document.getElementById(name).value = r[1]; }
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>日期格式 2026-01-31；姓名、担保人可选择用户或直接填写。</p>
  <table>
    <tr><td>姓名</td><td><asp:TextBox ID="_UserName" runat="server" /><input type="hidden" id="_UserID" runat="server" value="0" /> <a href="javascript:pickUser('_UserID','_UserName')">选择用户</a></td></tr>
    <tr><td>驾驶证号</td><td><asp:TextBox ID="_LicenseID" runat="server" /></td></tr>
    <tr><td>性别</td><td><asp:DropDownList ID="_Sex" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="0">女</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>出生日期</td><td><asp:TextBox ID="_BirthDate" runat="server" /></td></tr>
    <tr><td>家庭住址</td><td><asp:TextBox ID="_Address" runat="server" /></td></tr>
    <tr><td>档案编号</td><td><asp:TextBox ID="_FileNumber" runat="server" /></td></tr>
    <tr><td>准驾车型</td><td><asp:DropDownList ID="_AllowVehicleModel" runat="server" Visible="false"><asp:ListItem Value="1">A1</asp:ListItem><asp:ListItem Value="2">A2</asp:ListItem><asp:ListItem Value="3">A3</asp:ListItem><asp:ListItem Value="4">B1</asp:ListItem><asp:ListItem Value="5">B2</asp:ListItem><asp:ListItem Value="6">C1</asp:ListItem><asp:ListItem Value="7">C2</asp:ListItem><asp:ListItem Value="8">C3</asp:ListItem><asp:ListItem Value="9">C4</asp:ListItem><asp:ListItem Value="10">D</asp:ListItem><asp:ListItem Value="11">E</asp:ListItem><asp:ListItem Value="12">F</asp:ListItem><asp:ListItem Value="13">M</asp:ListItem><asp:ListItem Value="14">N</asp:ListItem><asp:ListItem Value="15">P</asp:ListItem></asp:DropDownList><asp:TextBox ID="_AllowVehicleModel2" runat="server" /></td></tr>
    <tr><td>有效日期</td><td><asp:TextBox ID="_ValidPeriod" runat="server" /></td></tr>
    <tr><td>初领日期</td><td><asp:TextBox ID="_CollectionCardDate" runat="server" /></td></tr>
    <tr><td>下次年审日期</td><td><asp:TextBox ID="_AnnualVerificationDate" runat="server" /></td></tr>
    <tr><td>籍贯</td><td><asp:TextBox ID="_NativePlace" runat="server" /></td></tr>
    <tr><td>固定电话</td><td><asp:TextBox ID="_ContactPhone" runat="server" /></td></tr>
    <tr><td>手机号码</td><td><asp:TextBox ID="_MobilePhone" runat="server" /></td></tr>
    <tr><td>从业资格证号</td><td><asp:TextBox ID="_CredentialNO" runat="server" /></td></tr>
    <tr><td>从业资格等级</td><td><asp:DropDownList ID="_AptitudeLevel" runat="server"><asp:ListItem Value="1">低级</asp:ListItem><asp:ListItem Value="2">中级</asp:ListItem><asp:ListItem Value="3">高级</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>资格证有效期</td><td><asp:TextBox ID="_ValidityPeriod" runat="server" /></td></tr>
    <tr><td>审验日期</td><td><asp:TextBox ID="_SurveyDate" runat="server" /></td></tr>
    <tr><td>担保人</td><td><asp:TextBox ID="_GuarantorName" runat="server" /><input type="hidden" id="_GuarantorID" runat="server" value="0" /> <a href="javascript:pickUser('_GuarantorID','_GuarantorName')">选择用户</a></td></tr>
    <tr><td>担保人性别</td><td><asp:DropDownList ID="_GuarantorSex" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="0">女</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>担保人籍贯</td><td><asp:TextBox ID="_GuarantorNativePlace" runat="server" /></td></tr>
    <tr><td>担保人电话</td><td><asp:TextBox ID="_GuarantorPhone" runat="server" /></td></tr>
    <tr><td>经办人</td><td><asp:TextBox ID="_Notebook" runat="server" /></td></tr>
    <tr><td>备注</td><td><asp:TextBox ID="_Remark" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
    <tr><td>照片</td><td><img id="imgIcon" runat="server" src="../images/vehicle_default.jpg" width="120" alt="" /><input type="hidden" id="_ImageUrl" runat="server" /><input type="hidden" name="AddonName" /><br /><iframe src="../Upload.aspx?id=_ImageUrl&amp;nm=AddonName" width="400" height="40" frameborder="0"></iframe></td></tr>
  </table>
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" />
  <a href="ManageVehicleDriverProfile.aspx">返回驾驶员列表</a>
</form>
<script type="text/javascript">var aspnetForm = document.aspnetForm = document.forms[0];</script>
</body>
</html>
