<%@ Page Language="C#" MasterPageFile="~/ZenviViaWeb.Master" Inherits="ZenviVia.Web.vehiclemanagement.AddVehicleProfile" Title="添加车辆信息" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<script type="text/javascript">
function pickUser() {
  var r = window.showModalDialog ? window.showModalDialog('/TreeViewTest.aspx', '', 'dialogWidth:300px;dialogHeight:500px') : null;
  if (r) { document.getElementById('<%= _OwnUserID.ClientID %>').value = r[0]; document.getElementById('<%= _OwnUserName.ClientID %>').value = r[1]; }
}
function pickDept() { window.open('/TreeView.aspx?name=<%= _OwnDepartmentName.UniqueID %>&id=<%= _OwnDepartmentID.UniqueID %>', '', 'width=300,height=500'); }
</script>
  <p>日期格式 2026-01-31；标 * 的位置填写数字；所属人可选择用户或直接填写姓名。</p>
  <table>
    <tr><td>号牌号码</td><td><asp:TextBox ID="_LicensePlateNumber" runat="server" /></td></tr>
    <tr><td>车辆类型</td><td><asp:DropDownList ID="_VehicleType" runat="server"><asp:ListItem Value="0">请选择</asp:ListItem><asp:ListItem Value="1">轿车</asp:ListItem><asp:ListItem Value="2">小型客车</asp:ListItem><asp:ListItem Value="3">中型客车</asp:ListItem><asp:ListItem Value="4">大型客车</asp:ListItem><asp:ListItem Value="5">承包车辆</asp:ListItem><asp:ListItem Value="6">报废车辆</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>车辆登记证书</td><td><asp:TextBox ID="_VehicleRegisterCertificate" runat="server" /></td></tr>
    <tr><td>登记费用*</td><td><asp:TextBox ID="_VehicleRegisterCost" runat="server" /></td></tr>
    <tr><td>所属人</td><td><asp:TextBox ID="_OwnUserName" runat="server" /><input type="hidden" id="_OwnUserID" runat="server" value="0" /> <a href="javascript:pickUser()">选择用户</a></td></tr>
    <tr><td>所属部门</td><td><asp:TextBox ID="_OwnDepartmentName" runat="server" /><input type="hidden" id="_OwnDepartmentID" runat="server" value="0" /> <a href="javascript:pickDept()">选择部门</a></td></tr>
    <tr><td>车辆作业部门单位地址</td><td><asp:TextBox ID="_CompanyAddress" runat="server" /></td></tr>
    <tr><td>车辆型号</td><td><asp:TextBox ID="_VehicleModel" runat="server" /></td></tr>
    <tr><td>使用性质</td><td><asp:DropDownList ID="_UserNature" runat="server"><asp:ListItem Value="0">请选择</asp:ListItem><asp:ListItem Value="1">营运</asp:ListItem><asp:ListItem Value="2">非营运</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>发动机号</td><td><asp:TextBox ID="_MotorNumber" runat="server" /></td></tr>
    <tr><td>车辆识别代码</td><td><asp:TextBox ID="_VehicleIdentifyCode" runat="server" /></td></tr>
    <tr><td>注册登记日期</td><td><asp:TextBox ID="_RegisterDate" runat="server" /></td></tr>
    <tr><td>发证日期</td><td><asp:TextBox ID="_IssueCertificateDate" runat="server" /></td></tr>
    <tr><td>载客定员*</td><td><asp:TextBox ID="_SeatNumber" runat="server" /></td></tr>
    <tr><td>驾驶室座数*</td><td><asp:TextBox ID="_WheelHouseSeatNumber" runat="server" /></td></tr>
    <tr><td>总质量*</td><td><asp:TextBox ID="_Weight" runat="server" /></td></tr>
    <tr><td>整备质量*</td><td><asp:TextBox ID="_PrepareWeight" runat="server" /></td></tr>
    <tr><td>核定载质量*</td><td><asp:TextBox ID="_MaximumLoad" runat="server" /></td></tr>
    <tr><td>准牵引总质量*</td><td><asp:TextBox ID="_TractionMass" runat="server" /></td></tr>
    <tr><td>货厢内部尺寸*</td><td><asp:TextBox ID="_InnerDimensionOfLoadingPlatform" runat="server" /></td></tr>
    <tr><td>后轴钢板弹簧片数*</td><td><asp:TextBox ID="_NumberOfSpringPiecesOfRear_axleSteelBoard" runat="server" /></td></tr>
    <tr><td>外廓尺寸</td><td><asp:TextBox ID="_OverallSizes" runat="server" /></td></tr>
    <tr><td>年审日期</td><td><asp:TextBox ID="_InspectionRecordDate" runat="server" /></td></tr>
    <tr><td>车船使用税*</td><td><asp:TextBox ID="_TaxesAndDues" runat="server" /></td></tr>
    <tr><td>车船使用税交纳日期</td><td><asp:TextBox ID="_TaxesAndDuesTurnOverDate" runat="server" /></td></tr>
    <tr><td>车船使用费*</td><td><asp:TextBox ID="_VehicleAndVesselUsageTax" runat="server" /></td></tr>
    <tr><td>车船使用费交纳日期</td><td><asp:TextBox ID="_VehicleAndVesselUsageTaxTurnoverDate" runat="server" /></td></tr>
    <tr><td>养路费*</td><td><asp:TextBox ID="_TollCharge" runat="server" /></td></tr>
    <tr><td>养路费交纳日期</td><td><asp:TextBox ID="_TollChargeTurnOverDate" runat="server" /></td></tr>
    <tr><td>道路运输证号</td><td><asp:TextBox ID="_TransportationPermit" runat="server" /></td></tr>
    <tr><td>道路运输证审验日期</td><td><asp:TextBox ID="_TransportationPermitSurveyDate" runat="server" /></td></tr>
    <tr><td>线路牌号</td><td><asp:TextBox ID="_LineCodenames" runat="server" /></td></tr>
    <tr><td>线路牌审验日期</td><td><asp:TextBox ID="_LineCodenamesSurveyDate" runat="server" /></td></tr>
    <tr><td>其他证件号</td><td><asp:TextBox ID="_OtherCertificateNo" runat="server" /></td></tr>
    <tr><td>其他证件审验日期</td><td><asp:TextBox ID="_OtherCertificateNoSurveyDate" runat="server" /></td></tr>
    <tr><td>附加信息</td><td><asp:TextBox ID="_AppendInfomation" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
    <tr><td>车辆照片</td><td><img id="imgIcon" runat="server" src="../images/vehicle_default.jpg" width="160" alt="" /><input type="hidden" id="_ImageUrl" runat="server" /><input type="hidden" name="AddonName" /><br /><iframe src="../Upload.aspx?id=<%= _ImageUrl.UniqueID %>&amp;nm=AddonName" width="400" height="40" frameborder="0"></iframe></td></tr>
  </table>
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
  <a href="ManageVehicleProfile.aspx">返回车辆列表</a>
<script type="text/javascript">var aspnetForm = document.aspnetForm = document.forms[0];</script>
</asp:Content>
