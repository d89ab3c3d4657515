<%@ Page Language="C#" Inherits="ZenviVia.Web.reports.edit" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head><title>工作报告</title>
<script type="text/javascript">
function setSel(id) { document.getElementById('FormView1_dnum').selectedIndex = id - 1; }
function createtitle() {
  var t = document.getElementById('FormView1_notify_name'), d = document.getElementById('FormView1_dnum'), n = new Date();
  if (t.value == '') t.value = n.getFullYear() + '年' + (n.getMonth() + 1) + '月' + n.getDate() + '日' + d.options[d.selectedIndex].text;
}
</script>
</head>
<body>
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="ReportEdit" />
<form id="form1" runat="server">
  <asp:FormView ID="FormView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="ReportId" DefaultMode="Insert"
    OnItemUpdating="FormView1_ItemUpdating" OnItemUpdated="FormView1_ItemUpdated">
    <EditItemTemplate>
      类型：<select id="dnum" runat="server" DataTextField="Text" DataValueField="Value"
        DataSource='<%# new ListItem[] { new ListItem("日报", "1"), new ListItem("周报", "2"), new ListItem("月报", "3"), new ListItem("年报", "4") } %>' />
      <%# outJs(Convert.ToInt32(Eval("TypeId"))) %>
      标题：<asp:TextBox ID="notify_name" runat="server" Text='<%# Bind("Subject") %>' Columns="50" onfocus="createtitle()" /><br />
      <textarea id="Content" runat="server" rows="12" cols="80" value='<%# Bind("Content") %>' /><br />
      <asp:Button ID="UpdateButton" runat="server" CommandName="Update" Text="保存" />
    </EditItemTemplate>
    <InsertItemTemplate>
      类型：<select id="dnum" runat="server" DataTextField="Text" DataValueField="Value"
        DataSource='<%# new ListItem[] { new ListItem("日报", "1"), new ListItem("周报", "2"), new ListItem("月报", "3"), new ListItem("年报", "4") } %>' />
      标题：<asp:TextBox ID="notify_name" runat="server" Text='<%# Bind("Subject") %>' Columns="50" onfocus="createtitle()" /><br />
      <textarea id="Content" runat="server" rows="12" cols="80" value='<%# Bind("Content") %>' /><br />
      <asp:Button ID="InsertButton" runat="server" CommandName="Insert" Text="提交" />
    </InsertItemTemplate>
    <EmptyDataTemplate>报告不存在或不是您写的。<asp:TextBox ID="notify_name" runat="server" Visible="false" /></EmptyDataTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT ReportId, TypeId, Subject, Content FROM oaReports WHERE ReportId=@nid AND FromId=@FromId"
    UpdateCommand="UPDATE oaReports SET Subject=@Subject, Content=@Content, TypeId=@TypeId WHERE ReportId=@ReportId AND FromId=@FromId"
    InsertCommand="INSERT INTO oaReports (FromId, ToId, TypeId, Subject, Content, SendTime, AttachmentID, TheYear, TheMonth, TheWeek, TheDay) VALUES (@FromId, N'所有员工', @TypeId, @Subject, @Content, GETDATE(), '', DATEPART(year, GETDATE()), DATEPART(month, GETDATE()), DATEPART(week, GETDATE()), DATEPART(day, GETDATE()))">
    <SelectParameters>
      <asp:QueryStringParameter Name="nid" QueryStringField="nid" Type="Int32" />
      <asp:SessionParameter Name="FromId" SessionField="userid" Type="Int32" />
    </SelectParameters>
    <UpdateParameters>
      <asp:Parameter Name="Subject" Type="String" />
      <asp:Parameter Name="Content" Type="String" />
      <asp:Parameter Name="TypeId" Type="Int32" />
      <asp:Parameter Name="ReportId" Type="Int32" />
      <asp:SessionParameter Name="FromId" SessionField="userid" Type="Int32" />
    </UpdateParameters>
    <InsertParameters>
      <asp:SessionParameter Name="FromId" SessionField="userid" Type="Int32" />
      <asp:FormParameter Name="TypeId" FormField="FormView1$dnum" Type="Int32" />
      <asp:Parameter Name="Subject" Type="String" />
      <asp:Parameter Name="Content" Type="String" />
    </InsertParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
