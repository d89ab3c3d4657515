<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.ItemManage.ItemList" %>
<!DOCTYPE html>
<html>
<head><title>物品管理</title></head>
<body>
<form id="form1" runat="server">
  <asp:GridView ID="GridViewItem" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="id" AutoGenerateColumns="False" Width="100%" EmptyDataText="没有物品">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckBox" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:HyperLinkField DataTextField="ItemName" HeaderText="物品名称" DataNavigateUrlFields="id" DataNavigateUrlFormatString="ShowItemDetail.aspx?id={0}" />
      <asp:BoundField DataField="UseStats" HeaderText="使用状况" />
      <asp:BoundField DataField="UseDepart" HeaderText="使用部门" />
      <asp:BoundField DataField="ProductUnit" HeaderText="生产单位" />
      <asp:BoundField DataField="ProductDate" HeaderText="生产日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField DataField="BuyPrince" HeaderText="购买价" />
      <asp:BoundField DataField="Total" HeaderText="数量" />
      <asp:BoundField DataField="Depreciation" HeaderText="折旧" />
      <asp:BoundField DataField="NetCost" HeaderText="净值" />
      <asp:BoundField DataField="isScrapped" HeaderText="报废" />
    </Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT id,ItemName,UseStats,UseDepart,ProductUnit,ProductDate,BuyPrince,Total,Depreciation,NetCost,isScrapped FROM oaItems WHERE 1=1 order by id desc" />
  <asp:DropDownList ID="DropDownList1" runat="server">
    <asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">报废</asp:ListItem>
  </asp:DropDownList>
  <asp:Button ID="Button1" runat="server" Text="设置报废状态" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="删除" OnClick="Button2_Click" />
  <asp:Button ID="Button3" runat="server" Text="新增物品" OnClick="Button3_Click" />
</form>
</body>
</html>
