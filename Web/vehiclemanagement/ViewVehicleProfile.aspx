<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.ViewVehicleProfile" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>车辆信息</title></head>
<body>
<form id="Form1" runat="server">
  <asp:FormView ID="FormViewInformation" runat="server" DataSourceID="SqlDataSource1" EmptyDataText="没有找到该车辆">
    <ItemTemplate>
      <table>
        <tr><td>号牌号码</td><td><%# Eval("LicensePlateNumber") %></td><td rowspan="8"><img src='<%# GetImageUrl(Eval("VehiclePictureUrl").ToString()) %>' width="200" alt="车辆照片" /></td></tr>
        <tr><td>车辆类型</td><td><%# GetVehicleType(Eval("VehicleType").ToString()) %></td></tr>
        <tr><td>车辆型号</td><td><%# Eval("VehicleModel") %></td></tr>
        <tr><td>使用性质</td><td><%# GetUserNature(Eval("UserNature").ToString()) %></td></tr>
        <tr><td>所属人</td><td><%# Eval("OwnUser") %></td></tr>
        <tr><td>所属部门</td><td><%# Eval("OwnDepartmentName") %></td></tr>
        <tr><td>车辆登记证书</td><td><%# Eval("VehicleRegisterCertificate") %> (<%# Eval("VehicleRegisterCost") %>)</td></tr>
        <tr><td>发动机号 / 识别代码</td><td><%# Eval("MotorNumber") %> / <%# Eval("VehicleIdentifyCode") %></td></tr>
        <tr><td>注册登记日期</td><td><%# Eval("RegisterDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>载客定员</td><td><%# Eval("SeatNumber") %></td></tr>
        <tr><td>总质量 / 核定载质量</td><td><%# Eval("Weight") %> / <%# Eval("MaximumLoad") %></td></tr>
        <tr><td>外廓尺寸</td><td><%# Eval("OverallSizes") %></td></tr>
        <tr><td>年审日期</td><td><%# Eval("InspectionRecordDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>车船使用税</td><td><%# Eval("TaxesAndDues") %> (<%# Eval("TaxesAndDuesTurnOverDate", "{0:yyyy-MM-dd}") %>)</td></tr>
        <tr><td>养路费</td><td><%# Eval("TollCharge") %> (<%# Eval("TollChargeTurnOverDate", "{0:yyyy-MM-dd}") %>)</td></tr>
        <tr><td>道路运输证</td><td><%# Eval("TransportationPermit") %> (<%# Eval("TransportationPermitSurveyDate", "{0:yyyy-MM-dd}") %>)</td></tr>
        <tr><td>附加信息</td><td><%# Eval("AppendInfomation") %></td></tr>
      </table>
    </ItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT *, CASE OwnUserID WHEN 0 THEN OwnUserName ELSE (SELECT TrueName FROM oaUsers WHERE UserID = OwnUserID) END AS OwnUser FROM oaVehicleProfile1 WHERE PKID = @PKID">
    <SelectParameters><asp:Parameter Name="PKID" /></SelectParameters>
  </asp:SqlDataSource>
  <h3>投保信息</h3>
  <asp:GridView ID="_VehicleInsurance" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="PKID" OnPageIndexChanging="_VehicleInsurance_PageIndexChanging" EmptyDataText="没有投保信息">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckIDS" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="保单号"><ItemTemplate><a href='ViewVehicleInsurance.aspx?id=<%# Eval("PKID") %>'><%# Eval("PolicyNumber") %></a></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="保险类型"><ItemTemplate><%# Eval("InsuranceType1") %></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="InsuranceCompany" HeaderText="保险公司" />
      <asp:BoundField DataField="InsuredAmount" HeaderText="投保金额" />
      <asp:BoundField DataField="ExpireDate" HeaderText="到期日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField DataField="ServicePhone" HeaderText="服务电话" />
    </Columns>
  </asp:GridView>
  <asp:Button ID="DelSelectedItem" runat="server" Text="删除选中" OnClick="DelSelectedItem_Click" OnClientClick="return confirm('确定删除选中的投保信息吗？');" />
  <asp:FormView ID="FormView1" runat="server" />
  <a href="AddVehicleInsurance.aspx">添加投保</a> <a href="ManageVehicleProfile.aspx">返回车辆列表</a>
</form>
</body>
</html>
