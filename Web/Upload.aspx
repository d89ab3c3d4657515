<%@ Page Language="C#" Inherits="ZenviVia.Web.Upload" %>
<!DOCTYPE html>
<html>
<head><title>上传附件</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <asp:FileUpload ID="Addon1" runat="server" />
  <asp:Button ID="Submit" runat="server" Text="上传" OnClick="Submit_Click" />
</form>
</body>
</html>
