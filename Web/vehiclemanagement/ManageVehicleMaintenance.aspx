<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.ManageVehicleMaintenance" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>车辆维修管理</title></head>
<body>
<form id="form1" runat="server">
  <a href="AddVehicleMaintenance.aspx">添加维修记录</a>
  <asp:GridView ID="_VehicleMaintenance" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="PKID" OnPageIndexChanging="_VehicleMaintenance_PageIndexChanging" EmptyDataText="没有维修记录">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckIDS" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="号牌"><ItemTemplate><a href='ViewVehicleMaintenance.aspx?id=<%# Eval("PKID") %>'><%# Eval("LicensePlateNumber") %></a></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="维修类型"><ItemTemplate><%# GetRepairType(Eval("RepairType").ToString()) %></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="RepairPart" HeaderText="维修部位" />
      <asp:BoundField DataField="ReplacedPart" HeaderText="更换部件" />
      <asp:BoundField DataField="RepairDate" HeaderText="维修日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:TemplateField><ItemTemplate><a href='AddVehicleMaintenance.aspx?action=modi&amp;id=<%# Eval("PKID") %>'>修改</a></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:Button ID="DelSelectedItem" runat="server" Text="删除选中" OnClick="DelSelectedItem_Click" OnClientClick="return confirm('确定删除选中的维修记录吗？');" />
</form>
</body>
</html>
