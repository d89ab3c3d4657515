<%@ Page Language="C#" MasterPageFile="~/ZenviViaWeb.Master" Inherits="ZenviVia.Web.vehicle.ManVehicleInfo" Title="车辆信息" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:GridView ID="grvVehicleInfo" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" DataKeyNames="PKID"
    OnPageIndexChanging="grvVehicleInfo_PageIndexChanging" EmptyDataText="没有车辆信息">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckDocs" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:HyperLinkField HeaderText="车牌号" DataTextField="VehicleLicenses" DataNavigateUrlFields="PKID" DataNavigateUrlFormatString="/SubModule/Vehicles/ViewVehicleDetailInfo.aspx?id={0}" />
      <asp:BoundField HeaderText="品牌" DataField="VehicleBrand" />
      <asp:BoundField HeaderText="型号" DataField="VehicleModel" />
      <asp:BoundField HeaderText="类型" DataField="VehicleType" />
      <asp:BoundField HeaderText="座位数" DataField="SitsNum" />
      <asp:BoundField HeaderText="驾驶员" DataField="VehicleDriver" />
      <asp:BoundField HeaderText="购买日期" DataField="PurchaseDate" />
    </Columns>
  </asp:GridView>
  <asp:Button ID="DelSelectedItem" runat="server" Text="删除所选" OnClick="DelSelectedItem_Click" OnClientClick="return confirm('确定删除所选车辆吗？');" />
</asp:Content>
