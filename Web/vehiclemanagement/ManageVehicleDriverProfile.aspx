<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.ManageVehicleDriverProfile" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>驾驶员资料管理</title></head>
<body>
<form id="form1" runat="server">
  <a href="AddVehicleDriverProfile.aspx">添加驾驶员</a>
  <asp:GridView ID="_VehicleDriverInfo" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="PKID" OnPageIndexChanging="_VehicleDriverInfo_PageIndexChanging" EmptyDataText="没有驾驶员资料">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckIDS" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="姓名"><ItemTemplate><a href='ViewVehicleDriverProfile.aspx?id=<%# Eval("PKID") %>'><%# Eval("DriverName") %></a></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="LicenseID" HeaderText="驾驶证号" />
      <asp:TemplateField HeaderText="准驾车型"><ItemTemplate><%# GetAllowVehicleModel1(Eval("AllowVehicleModel1").ToString()) %></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="BirthDate" HeaderText="出生日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField DataField="ContactPhone" HeaderText="联系电话" />
      <asp:BoundField DataField="MobilePhone" HeaderText="手机" />
      <asp:TemplateField HeaderText="审验日期"><ItemTemplate><%# Eval("SurveyDate", "{0:yyyy-MM-dd}") %> <%# GetAlertIfSurveyDateExpire((DateTime)Eval("SurveyDate")) %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><a href='AddVehicleDriverProfile.aspx?action=modi&amp;id=<%# Eval("PKID") %>'>修改</a></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:Button ID="DelSelectedItem" runat="server" Text="删除选中" OnClick="DelSelectedItem_Click" OnClientClick="return confirm('删除驾驶员将同时删除其扣分记录，确定吗？');" />
</form>
</body>
</html>
