<%@ Page Language="C#" Inherits="SubModule_Assets_AddAssetsInfo" %>
<!DOCTYPE html>
<html>
<head><title>添加资产</title></head>
<body>
<form id="form1" runat="server">
  <table>
    <tr><td>资产名称</td><td><asp:TextBox ID="AssetName" runat="server" /></td></tr>
    <tr><td>资产编号</td><td><asp:TextBox ID="AssetNum" runat="server" /><asp:TextBox ID="TextBox1" runat="server" Visible="false" /></td></tr>
    <tr><td>备注</td><td><asp:TextBox ID="Remarks" runat="server" TextMode="MultiLine" Rows="3" Width="300" /></td></tr>
  </table>
  <asp:Button ID="SaveAssetsInfo" runat="server" Text="保存" OnClick="SaveAssetsInfo_Click" />
  <asp:Label ID="ShowError" runat="server" ForeColor="Red" />
</form>
</body>
</html>
