<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.ViewVehicleInsurance" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>车辆投保信息</title></head>
<body>
<form id="Form1" runat="server">
  <asp:FormView ID="FormViewInformation" runat="server" DataSourceID="SqlDataSource1" EmptyDataText="没有找到该投保信息">
    <ItemTemplate>
      <table>
        <tr><td>车牌号码</td><td><%# Eval("LicensePlateNumber") %></td></tr>
        <tr><td>车辆型号</td><td><%# Eval("VehicleModel") %></td></tr>
        <tr><td>被保险人</td><td><%# Eval("PersonInsured") %></td></tr>
        <tr><td>保险类型</td><td><%# GetInsuranceType(Eval("InsuranceType1").ToString()) %></td></tr>
        <tr><td>保险公司</td><td><%# Eval("InsuranceCompany") %></td></tr>
        <tr><td>保单号</td><td><%# Eval("PolicyNumber") %></td></tr>
        <tr><td>投保日期 / 到期日期</td><td><%# Eval("InsuranceDate", "{0:yyyy-MM-dd}") %> / <%# Eval("ExpireDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>投保金额</td><td><%# Eval("InsuredAmount") %></td></tr>
        <tr><td>投保人</td><td><%# Eval("Holder") %></td></tr>
        <tr><td>行驶区域</td><td><%# Eval("TravelRegion") %></td></tr>
        <tr><td>服务电话</td><td><%# Eval("ServicePhone") %></td></tr>
        <tr><td>到期提醒</td><td><%# GetIsExpireAlert(Eval("IsExpireAlert").ToString()) %></td></tr>
      </table>
    </ItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT *, CASE PolicyHolder WHEN 0 THEN PolicyHolderName ELSE (SELECT TrueName FROM oaUsers WHERE UserID = PolicyHolder) END AS Holder FROM oaVehicleInsurance1 WHERE PKID = @PKID">
    <SelectParameters><asp:Parameter Name="PKID" /></SelectParameters>
  </asp:SqlDataSource>
  <h3>出险记录</h3>
  <asp:GridView ID="_VehicleAccidentReport" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="PKID" OnPageIndexChanging="_VehicleAccidentReport_PageIndexChanging" EmptyDataText="没有出险记录">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckIDS" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="AccidentDate" HeaderText="出险日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:TemplateField HeaderText="原因"><ItemTemplate><a href='accidentreport/ViewVehicleAccidentReport.aspx?id=<%# Eval("PKID") %>&amp;vehicleinsuranceid=<%# Eval("VehicleInsuranceID") %>'><%# Eval("Reason") %></a></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Place" HeaderText="地点" />
      <asp:BoundField DataField="DriverName" HeaderText="驾驶员" />
      <asp:BoundField DataField="ReporterName" HeaderText="报案人" />
      <asp:TemplateField><ItemTemplate><a href='accidentreport/AddVehicleAccidentReport.aspx?vehicleinsuranceid=<%# Eval("VehicleInsuranceID") %>&amp;id=<%# Eval("PKID") %>&amp;action=modi'>修改</a></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:Button ID="DelSelectedItem" runat="server" Text="删除选中" OnClick="DelSelectedItem_Click" OnClientClick="return confirm('确定删除选中的出险记录吗？');" />
  <a href='accidentreport/AddVehicleAccidentReport.aspx?vehicleinsuranceid=<%= id %>'>添加出险记录</a> <a href="ManageVehicleInsurance.aspx">返回投保列表</a>
</form>
</body>
</html>
