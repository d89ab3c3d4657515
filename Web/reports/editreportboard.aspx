<%@ Page Language="C#" Inherits="ZenviVia.Web.reports.editreportboard" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head><title>报告模板</title></head>
<body>
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="ReportBoard" />
<form id="form1" runat="server">
  <asp:FormView ID="FormView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="BoardID" EmptyDataText="模板不存在"
    OnItemUpdated="FormView1_ItemUpdated">
    <ItemTemplate>
      <h3><%# Eval("Subject") %></h3>
      <pre><%# Eval("Content") %></pre>
    </ItemTemplate>
    <EditItemTemplate>
      标题：<asp:TextBox ID="Subject" runat="server" Text='<%# Bind("Subject") %>' Columns="50" /><br />
      <textarea id="Content" runat="server" rows="12" cols="80" value='<%# Bind("Content") %>' /><br />
      <asp:Button ID="UpdateButton" runat="server" CommandName="Update" Text="保存" />
    </EditItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT BoardID, Subject, Content FROM oaReportBoard WHERE BoardID=@nid"
    UpdateCommand="UPDATE oaReportBoard SET Subject=@Subject, Content=@Content WHERE BoardID=@BoardID">
    <SelectParameters>
      <asp:QueryStringParameter Name="nid" QueryStringField="nid" Type="Int32" />
    </SelectParameters>
    <UpdateParameters>
      <asp:Parameter Name="Subject" Type="String" />
      <asp:Parameter Name="Content" Type="String" />
      <asp:Parameter Name="BoardID" Type="Int32" />
    </UpdateParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
