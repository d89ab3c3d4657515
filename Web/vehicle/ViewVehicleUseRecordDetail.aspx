<%@ Page Language="C#" Inherits="ZenviVia.Web.vehicle.ViewVehicleUseRecordDetail" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>用车申请详细信息</title></head>
<body>
<form id="form1" runat="server">
  <asp:DetailsView ID="DetailsView1" runat="server" AutoGenerateRows="false" EmptyDataText="没有该用车申请">
    <Fields>
      <asp:BoundField HeaderText="编号" DataField="PKID" />
      <asp:BoundField HeaderText="车牌号" DataField="VehicleLicenses" />
      <asp:BoundField HeaderText="目的地" DataField="Destination" />
      <asp:BoundField HeaderText="出发时间" DataField="BeginDate" />
      <asp:BoundField HeaderText="返回时间" DataField="EndDate" />
      <asp:BoundField HeaderText="用车类型" DataField="DriveType" />
      <asp:BoundField HeaderText="用车部门" DataField="UseDeptCode" />
      <asp:BoundField HeaderText="车辆编号" DataField="VehicleID" />
      <asp:BoundField HeaderText="申请人" DataField="UserID" />
      <asp:BoundField HeaderText="使用原因" DataField="Reason" />
      <asp:BoundField HeaderText="公里数" DataField="KMNumber" />
      <asp:BoundField HeaderText="费用" DataField="ExpenseCosts" />
      <asp:BoundField HeaderText="备注" DataField="Remarks" />
    </Fields>
  </asp:DetailsView>
</form>
</body>
</html>
