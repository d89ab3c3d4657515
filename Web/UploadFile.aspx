<%@ Page Language="C#" Inherits="ZenviVia.Web.UploadFile" %>
<!DOCTYPE html>
<html>
<head><title>上传文件</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <asp:FileUpload ID="FileUpload1" runat="server" />
  <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
  <asp:Label ID="Label1" runat="server" ForeColor="Red" />
</form>
</body>
</html>
