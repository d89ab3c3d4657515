<%@ Page Language="C#" Inherits="SubModule_Vehicles_ViewVehicleDetailInfo" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>车辆详细信息</title></head>
<body>
<form id="form1" runat="server">
  <asp:DetailsView ID="DetailsView1" runat="server" AutoGenerateRows="false" EmptyDataText="没有该车辆">
    <Fields>
      <asp:BoundField HeaderText="编号" DataField="PKID" />
      <asp:BoundField HeaderText="车牌号" DataField="VehicleLicenses" />
      <asp:BoundField HeaderText="品牌" DataField="VehicleBrand" />
      <asp:BoundField HeaderText="型号" DataField="VehicleModel" />
      <asp:BoundField HeaderText="类型" DataField="VehicleType" />
      <asp:BoundField HeaderText="发动机号" DataField="VehicleEngine" />
      <asp:BoundField HeaderText="底盘号" DataField="VehicleChassis" />
      <asp:BoundField HeaderText="颜色" DataField="VehicleColor" />
      <asp:BoundField HeaderText="排量" DataField="VehicleCapacity" />
      <asp:BoundField HeaderText="座位数" DataField="SitsNum" />
      <asp:BoundField HeaderText="购置费用" DataField="Costs" />
      <asp:BoundField HeaderText="出厂日期" DataField="ProduceDate" />
      <asp:BoundField HeaderText="购买日期" DataField="PurchaseDate" />
      <asp:BoundField HeaderText="驾驶员" DataField="VehicleDriver" />
      <asp:BoundField HeaderText="所属部门" DataField="SubordinateDepart" />
      <asp:BoundField HeaderText="备注" DataField="Remarks" />
    </Fields>
  </asp:DetailsView>
</form>
</body>
</html>
