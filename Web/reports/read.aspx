<%@ Page Language="C#" Inherits="ZenviVia.Web.reports.read" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>工作报告</title></head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="subject" runat="server" /></h3>
  <p>作者：<asp:Label ID="author" runat="server" /> 时间：<asp:Label ID="sendtime" runat="server" /> 附件：<asp:Label ID="lblAddon" runat="server" /></p>
  <div><asp:Label ID="content" runat="server" /></div>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
    OnPageIndexChanging="GridView1_PageIndexChanging">
    <Columns>
      <asp:BoundField DataField="TrueName" HeaderText="回复人" />
      <asp:BoundField DataField="CommentContent" HeaderText="回复内容" />
      <asp:BoundField DataField="AddTime" HeaderText="回复时间" />
    </Columns>
  </asp:GridView>
  <asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="4" Columns="60" />
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
</form>
</body>
</html>
