<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.accidentreport.ViewVehicleAccidentReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>出险记录</title></head>
<body>
<form id="Form1" runat="server">
  <asp:FormView ID="FormViewInformation" runat="server" DataSourceID="SqlDataSource1" EmptyDataText="没有找到该出险记录">
    <ItemTemplate>
      <table>
        <tr><td>出险日期</td><td><%# Eval("AccidentDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>原因</td><td><%# Eval("Reason") %></td></tr>
        <tr><td>地点</td><td><%# Eval("Place") %></td></tr>
        <tr><td>是否处罚</td><td><%# GetIsPunish(Eval("IsPunish").ToString()) %></td></tr>
        <tr><td>驾驶员</td><td><%# Eval("DriverName") %></td></tr>
        <tr><td>报案人</td><td><%# Eval("ReporterName") %></td></tr>
        <tr><td>备注</td><td><%# Eval("Remarks") %></td></tr>
      </table>
      <a href='AddVehicleAccidentReport.aspx?vehicleinsuranceid=<%# Eval("VehicleInsuranceID") %>&amp;id=<%# Eval("PKID") %>&amp;action=modi'>修改</a>
    </ItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT PKID, AccidentDate, Reason, Place, IsPunish, DriverName, ReporterName, Remarks, VehicleInsuranceID FROM oaVehicleAccidentReport1 WHERE PKID = @PKID">
    <SelectParameters><asp:Parameter Name="PKID" /></SelectParameters>
  </asp:SqlDataSource>
  <a href='../ViewVehicleInsurance.aspx?id=<%= vehicleinsuranceid %>'>返回投保信息</a>
</form>
</body>
</html>
