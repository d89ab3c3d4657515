<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.ViewVehicleDriverProfile" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>驾驶员信息</title></head>
<body>
<form id="Form1" runat="server">
  <asp:FormView ID="FormViewInformation" runat="server" DataSourceID="SqlDataSource1" EmptyDataText="没有找到该驾驶员">
    <ItemTemplate>
      <table>
        <tr><td>姓名</td><td><%# Eval("DriverName") %></td><td rowspan="6"><img src='<%# GetImageUrl(Eval("IconUrl").ToString()) %>' width="120" alt="照片" /></td></tr>
        <tr><td>性别</td><td><%# GetGuarantorSex(Eval("Sex").ToString()) %></td></tr>
        <tr><td>驾驶证号</td><td><%# Eval("LicenseID") %></td></tr>
        <tr><td>准驾车型</td><td><%# GetAllowVehicleModel1(Eval("AllowVehicleModel1").ToString()) %></td></tr>
        <tr><td>出生日期</td><td><%# Eval("BirthDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>档案编号</td><td><%# Eval("FileNumber") %></td></tr>
        <tr><td>有效日期 / 初领日期</td><td><%# Eval("ValidPeriod", "{0:yyyy-MM-dd}") %> / <%# Eval("CollectionCardDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>下次年审日期</td><td><%# Eval("AnnualVerificationDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>家庭住址 / 籍贯</td><td><%# Eval("Address") %> / <%# Eval("NativePlace") %></td></tr>
        <tr><td>电话 / 手机</td><td><%# Eval("ContactPhone") %> / <%# Eval("MobilePhone") %></td></tr>
        <tr><td>从业资格证</td><td><%# Eval("CredentialNO") %> <%# GetAptitudeLevel(Eval("AptitudeLevel").ToString()) %> (<%# Eval("ValidityPeriod", "{0:yyyy-MM-dd}") %>)</td></tr>
        <tr><td>审验日期</td><td><%# Eval("SurveyDate", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>担保人</td><td><%# Eval("GuarantorName") %> <%# GetGuarantorSex(Eval("GuarantorSex").ToString()) %> <%# Eval("GuarantorNativePlace") %> <%# Eval("GuarantorPhone") %></td></tr>
        <tr><td>经办人</td><td><%# Eval("Notebook") %></td></tr>
        <tr><td>备注</td><td><%# Eval("Remark") %></td></tr>
      </table>
    </ItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT *, CASE DriverID WHEN 0 THEN Name ELSE (SELECT TrueName FROM oaUsers WHERE UserID = DriverID) END AS DriverName FROM oaVehicleDriver1 WHERE PKID = @PKID">
    <SelectParameters><asp:Parameter Name="PKID" /></SelectParameters>
  </asp:SqlDataSource>
  <h3>扣分记录</h3>
  <asp:GridView ID="_VehicleDeductionReport" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="PKID" OnPageIndexChanging="_VehicleDeductionReport_PageIndexChanging" EmptyDataText="没有扣分记录">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckIDS" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="原因"><ItemTemplate><a href='deductionreport/ViewDeductionReport.aspx?id=<%# Eval("PKID") %>&amp;vehicledriverprofileid=<%# Eval("DriverID") %>'><%# Eval("Reason") %></a></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Place" HeaderText="地点" />
      <asp:BoundField DataField="OccurDate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField DataField="TakePoints" HeaderText="扣分" />
      <asp:TemplateField><ItemTemplate><a href='deductionreport/AddDeductionReport.aspx?vehicledriverprofileid=<%# Eval("DriverID") %>&amp;id=<%# Eval("PKID") %>&amp;action=modi'>修改</a></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:Button ID="DelSelectedItem" runat="server" Text="删除选中" OnClick="DelSelectedItem_Click" OnClientClick="return confirm('确定删除选中的扣分记录吗？');" />
  <a href='deductionreport/AddDeductionReport.aspx?vehicledriverprofileid=<%= id %>'>添加扣分记录</a> <a href="ManageVehicleDriverProfile.aspx">返回驾驶员列表</a>
</form>
</body>
</html>
