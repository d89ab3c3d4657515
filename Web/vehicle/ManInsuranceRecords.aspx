<%@ Page Language="C#" MasterPageFile="~/ZenviViaWeb.Master" Inherits="ZenviVia.Web.vehicle.ManInsuranceRecords" Title="车辆保险记录" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:GridView ID="grvInsuranceRecords" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" DataKeyNames="PKID"
    OnPageIndexChanging="grvInsuranceRecords_PageIndexChanging" EmptyDataText="没有保险记录">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckRecords" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:HyperLinkField HeaderText="车牌号" DataTextField="VehicleLicenses" DataNavigateUrlFields="PKID" DataNavigateUrlFormatString="/SubModule/Vehicles/AddInsuranceRecords.aspx?action=modi&amp;id={0}" />
      <asp:BoundField HeaderText="保险公司" DataField="InsuranceCompany" />
      <asp:BoundField HeaderText="保单号" DataField="PolicyNumber" />
      <asp:BoundField HeaderText="起保日期" DataField="BeginDate" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField HeaderText="到期日期" DataField="ExpireDate" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField HeaderText="保险金额" DataField="InsureMoney" />
      <asp:TemplateField HeaderText="投保人"><ItemTemplate><%# GetUserName(Convert.ToInt32(Eval("PolicyHolder"))) %></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:Button ID="DelSelectedItem" runat="server" Text="删除所选" OnClick="DelSelectedItem_Click" OnClientClick="return confirm('确定删除所选记录吗？');" />
</asp:Content>
