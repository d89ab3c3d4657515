<%@ Page Language="C#" Inherits="ZenviVia.Web.TreeViewTest" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="~/LeftMenu.ascx" %>
<!DOCTYPE html>
<html>
<head><title>选择人员</title></head>
<body>
<form id="form1" runat="server">
  <div id="menu"><uc:LeftMenu ID="LeftMenu1" runat="server" /></div>
  <div id="person"><%= Out_Slt_Person() %></div>
</form>
</body>
</html>
