<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.ViewVehicleMaintenance" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>车辆维修记录</title></head>
<body>
<form id="Form1" runat="server">
  <asp:FormView ID="FormViewInformation" runat="server" DataSourceID="SqlDataSource1" EmptyDataText="没有找到该维修记录">
    <ItemTemplate>
      <table>
        <tr><td>车牌号码</td><td><%# Eval("LicensePlateNumber") %></td></tr>
        <tr><td>行驶里程</td><td><%# Eval("Mileage") %></td></tr>
        <tr><td>维修日期</td><td><%# Eval("RepairDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>维修类型</td><td><%# GetRepairType(Eval("RepairType").ToString()) %></td></tr>
        <tr><td>维修部位 / 更换部件</td><td><%# Eval("RepairPart") %> / <%# Eval("ReplacedPart") %></td></tr>
        <tr><td>维修厂</td><td><%# Eval("MaintenanceCompany") %> <%# Eval("MaintenanceCompanyAddress") %></td></tr>
        <tr><td>联系人 / 电话</td><td><%# Eval("ContactPersonName") %> / <%# Eval("ContactTelNumber") %></td></tr>
        <tr><td>费用明细</td><td><%# Eval("DetailsOfCharges") %></td></tr>
        <tr><td>配件数量 × 单价 = 总金额</td><td><%# Eval("RepairPartNumber") %> × <%# Eval("UnitPrice") %> = <%# Eval("TotalMount") %></td></tr>
        <tr><td>备注</td><td><%# Eval("Remarks") %></td></tr>
      </table>
      <a href='AddVehicleMaintenance.aspx?action=modi&amp;id=<%# Eval("PKID") %>'>修改</a>
    </ItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT * FROM oaVehicleMaintenance1 WHERE PKID = @PKID">
    <SelectParameters><asp:Parameter Name="PKID" /></SelectParameters>
  </asp:SqlDataSource>
  <a href="ManageVehicleMaintenance.aspx">返回维修列表</a>
</form>
</body>
</html>
