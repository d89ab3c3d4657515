<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Info.AddChangeJob" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>职位变动</title>
<script type="text/javascript">
function triggertime() { var t = event.target || event.srcElement; if (!t.value) t.value = new Date().toISOString().substring(0, 10); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <uc:UserAllow ID="UserAllow1" runat="server" PermitValue="JobChange_Edit" />
  姓名 <asp:Label ID="username" runat="server" />
  <asp:FormView ID="FormViewInformation" runat="server" DataKeyNames="id" DataSourceID="SqlDataSource1" DefaultMode="Insert"
    OnItemInserting="Fv_OnItemInserting" OnItemInserted="FV_OnItemInserted" OnItemUpdating="Fv_OnItemUpdating" OnItemUpdated="Fv_OnItemUpdated">
    <InsertItemTemplate>
      <table>
        <tr><td>原职位</td><td><asp:TextBox ID="oldjob" runat="server" Text='<%# Bind("oldjob") %>' /></td></tr>
        <tr><td>新职位</td><td><asp:TextBox ID="changjob" runat="server" Text='<%# Bind("changjob") %>' /></td></tr>
        <tr><td>变动日期</td><td><asp:TextBox ID="changdate" runat="server" onclick="triggertime()" Text='<%# Bind("changdate", "{0:yyyy-MM-dd}") %>' /></td></tr>
      </table>
      <asp:Button ID="InsertButton" runat="server" CommandName="Insert" Text="保存" />
    </InsertItemTemplate>
    <EditItemTemplate>
      <table>
        <tr><td>原职位</td><td><asp:TextBox ID="oldjob" runat="server" Text='<%# Bind("oldjob") %>' /></td></tr>
        <tr><td>新职位</td><td><asp:TextBox ID="changjob" runat="server" Text='<%# Bind("changjob") %>' /></td></tr>
        <tr><td>变动日期</td><td><asp:TextBox ID="changdate" runat="server" onclick="triggertime()" Text='<%# Bind("changdate", "{0:yyyy-MM-dd}") %>' /></td></tr>
      </table>
      <asp:Button ID="UpdateButton" runat="server" CommandName="Update" Text="保存" />
    </EditItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT * FROM [oaChangjob] WHERE [id] = @id"
    InsertCommand="INSERT INTO [oaChangjob] ([userid], [oldjob], [changjob], [changdate], [recusername]) VALUES (@userid, @oldjob, @changjob, @changdate, @recusername)"
    UpdateCommand="UPDATE [oaChangjob] SET [oldjob] = @oldjob, [changjob] = @changjob, [changdate] = @changdate, [updateusername] = @updateusername, [updatetime] = @updatetime WHERE [id] = @id">
    <SelectParameters><asp:QueryStringParameter Name="id" QueryStringField="id" /></SelectParameters>
    <InsertParameters><asp:Parameter Name="userid" /><asp:Parameter Name="recusername" /><asp:Parameter Name="changdate" Type="DateTime" /></InsertParameters>
    <UpdateParameters><asp:Parameter Name="updateusername" /><asp:Parameter Name="updatetime" /><asp:Parameter Name="changdate" Type="DateTime" /></UpdateParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
