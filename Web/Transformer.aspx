<%@ Page Language="C#" Inherits="ZenviVia.Web.Transformer" %>
<!DOCTYPE html>
<html>
<head><title>数据转换</title></head>
<body>
<form id="form1" runat="server">
  <asp:Button ID="Button1" runat="server" Text="导出结果3文件" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="Button2" OnClick="Button2_Click" />
  <asp:Button ID="Button3" runat="server" Text="导出附件" OnClick="Button3_Click" />
  <asp:Button ID="Button4" runat="server" Text="生成所有人公文流程" OnClick="Button4_Click" />
</form>
</body>
</html>
