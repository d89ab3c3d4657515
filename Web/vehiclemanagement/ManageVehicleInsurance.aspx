<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.ManageVehicleInsurance" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>车辆投保管理</title></head>
<body>
<form id="form1" runat="server">
  <a href="AddVehicleInsurance.aspx">添加投保</a>
  <asp:GridView ID="_VehicleInsurance" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="PKID" OnPageIndexChanging="_VehicleInsurance_PageIndexChanging" EmptyDataText="没有投保资料">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckIDS" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="LicensePlateNumber" HeaderText="号牌" />
      <asp:TemplateField HeaderText="保单号"><ItemTemplate><a href='ViewVehicleInsurance.aspx?id=<%# Eval("PKID") %>'><%# Eval("PolicyNumber") %></a></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="保险类型"><ItemTemplate><%# GetInsuranceType(Eval("InsuranceType1").ToString()) %></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="InsuranceCompany" HeaderText="保险公司" />
      <asp:BoundField DataField="PolicyHolderName" HeaderText="投保人" />
      <asp:BoundField DataField="InsuranceDate" HeaderText="投保日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:TemplateField HeaderText="到期日期"><ItemTemplate><%# Eval("ExpireDate", "{0:yyyy-MM-dd}") %> <%# GetAlertIfInsuranceExpire(Eval("IsExpireAlert").ToString(), (DateTime)Eval("ExpireDate")) %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><a href='AddVehicleInsurance.aspx?action=modi&amp;id=<%# Eval("PKID") %>'>修改</a></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:Button ID="DelSelectedItem" runat="server" Text="删除选中" OnClick="DelSelectedItem_Click" OnClientClick="return confirm('确定删除选中的投保资料吗？');" />
</form>
</body>
</html>
