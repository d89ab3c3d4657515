<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.ManageVehicleProfile" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>车辆资料管理</title></head>
<body>
<form id="form1" runat="server">
  <a href="AddVehicleProfile.aspx">添加车辆</a>
  <asp:GridView ID="_VehicleInfo" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="PKID" OnPageIndexChanging="_VehicleInfo_PageIndexChanging" EmptyDataText="没有车辆资料">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckIDS" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="号牌"><ItemTemplate><a href='ViewVehicleProfile.aspx?id=<%# Eval("PKID") %>&amp;pn=<%# Server.UrlEncode(Eval("LicensePlateNumber").ToString()) %>'><%# Eval("LicensePlateNumber") %></a></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="车辆类型"><ItemTemplate><%# GetVehicleType(Eval("VehicleType").ToString()) %></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="VehicleModel" HeaderText="车辆型号" />
      <asp:BoundField DataField="OwnUser" HeaderText="所属人" />
      <asp:BoundField DataField="SeatNumber" HeaderText="载客定员" />
      <asp:TemplateField HeaderText="使用状态"><ItemTemplate><%# GetUseStatus(Eval("IsInUse").ToString()) %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="年审日期"><ItemTemplate><%# Eval("InspectionRecordDate", "{0:yyyy-MM-dd}") %> <%# GetAlertIfInspectionRecordDateExpire((DateTime)Eval("InspectionRecordDate")) %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><a href='AddVehicleProfile.aspx?action=modi&amp;id=<%# Eval("PKID") %>'>修改</a></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:Button ID="DelSelectedItem" runat="server" Text="删除选中" OnClick="DelSelectedItem_Click" OnClientClick="return confirm('删除车辆将同时删除其投保、出险和维修记录，确定吗？');" />
</form>
</body>
</html>
