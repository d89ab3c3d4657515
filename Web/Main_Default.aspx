<%@ Page Language="C#" Inherits="ZenviVia.Web.Main_Default" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="~/LeftMenu.ascx" %>
<!DOCTYPE html>
<html>
<head><title>OA 系统</title>
<style type="text/css">#leftmenu h1, #leftmenu h2 { font-size: 14px; cursor: pointer; }
.img3 { display: inline-block; width: 16px; height: 16px; background: url(/Images/sms.gif); }</style>
<script type="text/javascript">
function fGotoifm(url) { document.getElementById('ifm').src = url; }
</script>
</head>
<body>
<form id="Form1" runat="server">
  <div id="top"><% ShowTop(); %> <font style="color:Gray">|</font> <% ShowHelp(); %> <% ShowButton(); %></div>
  <table width="100%"><tr>
    <td valign="top" width="200"><uc:LeftMenu ID="LeftMenu1" runat="server" /></td>
    <td valign="top"><iframe id="ifm" name="ifm" width="100%" height="600" frameborder="0"></iframe></td>
  </tr></table>
</form>
</body>
</html>
