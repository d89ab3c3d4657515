<%@ Page Language="C#" Inherits="ZenviVia.Web.role.list" %>
<!DOCTYPE html>
<html>
<head><title>公司制度与文化</title></head>
<body>
<form id="form1" runat="server">
  <div>
    <asp:DropDownList ID="DdlYear" runat="server" /> <asp:DropDownList ID="DdlMonth" runat="server" />
    <asp:Button ID="btnSearchByDate" runat="server" Text="按月份查询" OnClick="btnSearchByDate_Click" />
    标题 <asp:TextBox ID="txtSltTitle" runat="server" />
    <asp:Button ID="btnSearchBySubject" runat="server" Text="按标题查询" OnClick="btnSearchBySubject_Click" />
  </div>
  <asp:GridView ID="RoleGridView" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%"
    OnPageIndexChanging="RoleGridView_PageIndexChanging" EmptyDataText="没有记录">
    <Columns>
      <asp:BoundField DataField="TypeName" HeaderText="类别" />
      <asp:HyperLinkField DataTextField="Subject" HeaderText="标题" DataNavigateUrlFields="RoleID" DataNavigateUrlFormatString="Show.aspx?id={0}" />
      <asp:BoundField DataField="FromName" HeaderText="发布人" />
      <asp:BoundField DataField="SendTime" HeaderText="发布时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:TemplateField HeaderText="附件"><ItemTemplate><%# GetAddonIconByMainID(Convert.ToInt32(Eval("RoleID"))) %></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
