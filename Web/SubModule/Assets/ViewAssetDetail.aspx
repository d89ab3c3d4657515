<%@ Page Language="C#" Inherits="SubModule_Assets_ViewAssetDetail" %>
<!DOCTYPE html>
<html>
<head><title>资产信息</title></head>
<body>
<form id="form1" runat="server">
  <table>
    <tr><td>资产编号</td><td><asp:Label ID="AssetNum" runat="server" /></td></tr>
    <tr><td>资产名称</td><td><asp:Label ID="AssetName" runat="server" /></td></tr>
    <tr><td>备注</td><td><asp:Label ID="Remarks" runat="server" /></td></tr>
    <tr><td>ID</td><td><asp:TextBox ID="AssetID" runat="server" ReadOnly="true" /></td></tr>
  </table>
  <a href="ModifyAssetsInfo.aspx?ID=<%= AssetID.Text %>">修改</a>
  <asp:Label ID="ShowError" runat="server" ForeColor="Red" />
</form>
</body>
</html>
