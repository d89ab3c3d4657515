<%@ Page Language="C#" MasterPageFile="~/Blog/Masters/Site.Master" Inherits="ZenviVia.Web.Blog.Pages.BlogEntry" %>
<%@ Register Assembly="Wuqi.Webdiyer" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:Label ID="Label1" runat="server" ForeColor="Red" />
  <asp:FormView ID="FormView1" runat="server" Width="100%">
    <ItemTemplate>
      <h2><%# Eval("title") %></h2>
      <div><%# Eval("truename") %> <%# Eval("datecreated", "{0:yyyy-MM-dd HH:mm}") %> 阅读(<%# Eval("num") %>)</div>
      <div id="editpanel" runat="server" visible="false">这是您的文章</div>
      <div><%# Eval("body") %></div>
    </ItemTemplate>
  </asp:FormView>
  <h4>评论</h4>
  <asp:DataList ID="DataList1" runat="server" Width="100%">
    <ItemTemplate>
      <div><b><%# Eval("author") %></b> <%# Eval("datemodified", "{0:yyyy-MM-dd HH:mm}") %></div>
      <div><%# Eval("body") %></div>
    </ItemTemplate>
  </asp:DataList>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
  <asp:FormView ID="FormView2" runat="server" DataSourceID="SqlDataSource3" DefaultMode="Insert" OnItemInserted="FormView2_OnItemInserted">
    <InsertItemTemplate>
      姓名 <asp:TextBox ID="authorTextBox" runat="server" Text='<%# Bind("author") %>' /><br />
      <asp:TextBox ID="bodyTextBox" runat="server" Text='<%# Bind("body") %>' TextMode="MultiLine" Rows="5" Columns="60" /><br />
      <asp:Button ID="InsertButton" runat="server" CommandName="Insert" Text="发表评论" />
    </InsertItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource3" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    InsertCommand="INSERT INTO [oaBlogComments] ([blog_id], [author], [body], [datemodified]) VALUES (@blog_id, @author, @body, GETDATE())">
    <InsertParameters>
      <asp:QueryStringParameter Name="blog_id" QueryStringField="id" Type="Int32" />
      <asp:Parameter Name="author" Type="String" />
      <asp:Parameter Name="body" Type="String" />
    </InsertParameters>
  </asp:SqlDataSource>
</asp:Content>
