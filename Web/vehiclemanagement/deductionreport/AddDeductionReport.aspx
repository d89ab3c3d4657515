<%@ Page Language="C#" Inherits="ZenviVia.Web.vehiclemanagement.deductionreport.AddDeductionReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加扣分记录</title></head>
<body>
<form id="form1" runat="server">
  <table>
    <tr><td>原因</td><td><asp:TextBox ID="_Reason" runat="server" /></td></tr>
    <tr><td>地点</td><td><asp:TextBox ID="_Place" runat="server" /></td></tr>
    <tr><td>日期</td><td><asp:TextBox ID="_OccurDate" runat="server" /> (2026-01-31)</td></tr>
    <tr><td>扣分*</td><td><asp:TextBox ID="_TakePoints" runat="server" /> (数字)</td></tr>
    <tr><td>备注</td><td><asp:TextBox ID="_Remarks" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
  </table>
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
  <a href="javascript:history.back()">返回</a>
</form>
</body>
</html>
