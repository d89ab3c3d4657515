<%@ Page Language="C#" Inherits="SubModule_Customers_AddCustomer" %>
<!DOCTYPE html>
<html>
<head><title>添加客户</title></head>
<body>
<form id="form1" runat="server">
  <table>
    <tr><td>客户名称</td><td><asp:TextBox ID="CustomerName" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="CustomerName" ErrorMessage="请输入客户名称" /></td></tr>
    <tr><td>客户类型</td><td><asp:DropDownList ID="CustomerType" runat="server">
      <asp:ListItem>潜在客户</asp:ListItem><asp:ListItem>普通客户</asp:ListItem><asp:ListItem>重要客户</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>关键字</td><td><asp:TextBox ID="CustomerKeyword" runat="server" /></td></tr>
    <tr><td>所属行业</td><td><asp:DropDownList ID="CustomerIndustory" runat="server">
      <asp:ListItem>IT/软件</asp:ListItem><asp:ListItem>制造业</asp:ListItem><asp:ListItem>贸易</asp:ListItem><asp:ListItem>服务业</asp:ListItem><asp:ListItem>其他</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>客户状态</td><td><asp:DropDownList ID="CustomerState" runat="server">
      <asp:ListItem>意向</asp:ListItem><asp:ListItem>洽谈中</asp:ListItem><asp:ListItem>已签约</asp:ListItem><asp:ListItem>已流失</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>客户来源</td><td><asp:DropDownList ID="CustomerSource" runat="server">
      <asp:ListItem>电话</asp:ListItem><asp:ListItem>网站</asp:ListItem><asp:ListItem>朋友介绍</asp:ListItem><asp:ListItem>展会</asp:ListItem><asp:ListItem>其他</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>年营业额</td><td><asp:TextBox ID="CustomerRevenue" runat="server" /></td></tr>
    <tr><td>员工人数</td><td><asp:TextBox ID="CustomerStaffNum" runat="server" /></td></tr>
    <tr><td>电话</td><td><asp:TextBox ID="CustomerTel" runat="server" /></td></tr>
    <tr><td>传真</td><td><asp:TextBox ID="CustomerFax" runat="server" /></td></tr>
    <tr><td>电子邮件</td><td><asp:TextBox ID="CustomerEmail" runat="server" /></td></tr>
    <tr><td>主页</td><td><asp:TextBox ID="CustomerHomepage" runat="server" /></td></tr>
    <tr><td>地址</td><td><asp:TextBox ID="CustomerAddress" runat="server" Width="300" /></td></tr>
    <tr><td>备注</td><td><asp:TextBox ID="Remarks" runat="server" TextMode="MultiLine" Rows="3" Width="300" /></td></tr>
  </table>
  <asp:Button ID="SaveInfo" runat="server" Text="保存" OnClick="SaveInfo_Click" />
  <asp:Label ID="ShowError" runat="server" ForeColor="Red" />
</form>
</body>
</html>
