<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.deductionreport.ViewDeductionReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>扣分记录</title></head>
<body>
<form id="Form1" runat="server">
  <asp:FormView ID="FormViewInformation" runat="server" DataSourceID="SqlDataSource1" EmptyDataText="没有找到该扣分记录">
    <ItemTemplate>
      <table>
        <tr><td>原因</td><td><%# Eval("Reason") %></td></tr>
        <tr><td>地点</td><td><%# Eval("Place") %></td></tr>
        <tr><td>日期</td><td><%# Eval("OccurDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>扣分</td><td><%# Eval("TakePoints") %></td></tr>
        <tr><td>备注</td><td><%# Eval("Remarks") %></td></tr>
      </table>
      <a href='AddDeductionReport.aspx?vehicledriverprofileid=<%# Eval("DriverID") %>&amp;id=<%# Eval("PKID") %>&amp;action=modi'>修改</a>
    </ItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT PKID, Reason, Place, OccurDate, TakePoints, Remarks, DriverID FROM oaVehicleDeductionReport1 WHERE PKID = @PKID">
    <SelectParameters><asp:Parameter Name="PKID" /></SelectParameters>
  </asp:SqlDataSource>
  <a href='../ViewVehicleDriverProfile.aspx?id=<%= vehicledriverprofileid %>'>返回驾驶员信息</a>
</form>
</body>
</html>
