<%@ Page Language="C#" Inherits="ZenviVia.Web.TreeList" %>
<!DOCTYPE html>
<html>
<head><title>选择</title></head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lblSubject" runat="server" /></h3>
  <asp:GridView ID="Users" runat="server" AutoGenerateColumns="false" ShowHeader="false">
    <Columns>
      <asp:TemplateField>
        <ItemTemplate>
          <a href="#" style="color:<%# Eval("Color") %>" onclick="window.returnValue=new Array('<%# Eval("ItemID") %>','<%# Eval("ItemName") %>');window.close();return false;"><%# Eval("ItemName") %></a>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
