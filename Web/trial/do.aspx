<%@ Page Language="C#" Inherits="ZenviVia.Web.trial._do" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>试用审核</title></head>
<body>
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Trial_Manage" />
<form id="form1" runat="server">
  <asp:FormView ID="FormView1" runat="server" DataSourceID="SqlDataSource1">
    <ItemTemplate>
      <p>公司：<%# Eval("Company") %> 联系人：<%# Eval("Name") %> 电子邮件：<%# Eval("Email") %> 电话：<%# Eval("Phone") %></p>
      <p>状态：<%# Eval("IsPass").ToString() == "0" ? "未通过" : "已通过" %> 帐号：<%# Eval("UserName") %></p>
    </ItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT t.[Company], t.[Name], t.[Email], t.[Phone], t.[IsPass], u.[UserName] FROM [oaTrial] t LEFT JOIN [oaUsers] u ON u.[UserID] = t.[UserID] WHERE t.[id] = @nid">
    <SelectParameters><asp:QueryStringParameter Name="nid" QueryStringField="nid" /></SelectParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
