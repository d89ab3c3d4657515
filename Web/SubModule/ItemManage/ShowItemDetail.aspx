<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.ItemManage.ShowItemDetail" %>
<!DOCTYPE html>
<html>
<head><title>物品详情</title></head>
<body>
<form id="Form1" runat="server">
  <asp:DetailsView ID="DetailsItem" runat="server" DataSourceID="SqlDataSource1" AutoGenerateRows="False" Width="400" EmptyDataText="没有该物品">
    <Fields>
      <asp:BoundField DataField="id" HeaderText="编号" />
      <asp:BoundField DataField="ItemName" HeaderText="物品名称" />
      <asp:BoundField DataField="UseStats" HeaderText="使用状况" />
      <asp:BoundField DataField="UseDepart" HeaderText="使用部门" />
      <asp:BoundField DataField="ProductUnit" HeaderText="生产单位" />
      <asp:BoundField DataField="ProductDate" HeaderText="生产日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField DataField="BuyPrince" HeaderText="购买价" />
      <asp:BoundField DataField="Total" HeaderText="数量" />
      <asp:BoundField DataField="Depreciation" HeaderText="折旧" />
      <asp:BoundField DataField="NetCost" HeaderText="净值" />
      <asp:BoundField DataField="isScrapped" HeaderText="报废" />
    </Fields>
  </asp:DetailsView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT * FROM oaItems WHERE id=@id">
    <SelectParameters><asp:QueryStringParameter Name="id" QueryStringField="id" Type="Int32" /></SelectParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
