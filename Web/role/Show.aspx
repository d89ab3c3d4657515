<%@ Page Language="C#" Inherits="ZenviVia.Web.role.Show" %>
<!DOCTYPE html>
<html>
<head><title>公司制度与文化</title></head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lblSubject" runat="server" /></h3>
  <div>类别：<asp:Label ID="lblClass" runat="server" /> 发布人：<asp:Label ID="lblSender" runat="server" /> 时间：<asp:Label ID="lblSendTime" runat="server" /></div>
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
  <div><asp:Label ID="lblContent" runat="server" /></div>
  <asp:PlaceHolder ID="PlaceHolder2" runat="server" />
  <div>附件：<asp:Label ID="lblAddon" runat="server" /></div>
</form>
</body>
</html>
