<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Info.Addcheckinf" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>考核信息</title>
<script type="text/javascript">
function triggertime() { var t = event.target || event.srcElement; if (!t.value) t.value = new Date().toISOString().substring(0, 10); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Check_Edit" />
  姓名 <asp:Label ID="username" runat="server" />
  <asp:FormView ID="FormViewInformation" runat="server" DataKeyNames="id" DataSourceID="SqlDataSource1" DefaultMode="Insert"
    OnItemInserting="FV_OnItemInserting" OnItemInserted="FV_OnItemInserted" OnItemUpdating="Fv_OnItemUpdating" OnItemUpdated="Fv_OnItemUpdated">
    <InsertItemTemplate>
      <table>
        <tr><td>考核项目</td><td><asp:TextBox ID="checkname" runat="server" Text='<%# Bind("checkname") %>' /></td></tr>
        <tr><td>考核结果</td><td><asp:TextBox ID="checkresult" runat="server" Text='<%# Bind("checkresult") %>' /></td></tr>
        <tr><td>考核日期</td><td><asp:TextBox ID="checkdate" runat="server" onclick="triggertime()" Text='<%# Bind("checkdate", "{0:yyyy-MM-dd}") %>' /></td></tr>
      </table>
      <asp:Button ID="InsertButton" runat="server" CommandName="Insert" Text="保存" />
    </InsertItemTemplate>
    <EditItemTemplate>
      <table>
        <tr><td>考核项目</td><td><asp:TextBox ID="checkname" runat="server" Text='<%# Bind("checkname") %>' /></td></tr>
        <tr><td>考核结果</td><td><asp:TextBox ID="checkresult" runat="server" Text='<%# Bind("checkresult") %>' /></td></tr>
        <tr><td>考核日期</td><td><asp:TextBox ID="checkdate" runat="server" onclick="triggertime()" Text='<%# Bind("checkdate", "{0:yyyy-MM-dd}") %>' /></td></tr>
      </table>
      <asp:Button ID="UpdateButton" runat="server" CommandName="Update" Text="保存" />
    </EditItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT * FROM [oaCheckinf] WHERE [id] = @id"
    InsertCommand="INSERT INTO [oaCheckinf] ([userid], [checkname], [checkresult], [checkdate], [recname]) VALUES (@userid, @checkname, @checkresult, @checkdate, @recname)"
    UpdateCommand="UPDATE [oaCheckinf] SET [checkname] = @checkname, [checkresult] = @checkresult, [checkdate] = @checkdate, [updatename] = @updatename, [updatedate] = @updatedate WHERE [id] = @id">
    <SelectParameters><asp:QueryStringParameter Name="id" QueryStringField="id" /></SelectParameters>
    <InsertParameters><asp:Parameter Name="userid" /><asp:Parameter Name="recname" /><asp:Parameter Name="checkdate" Type="DateTime" /></InsertParameters>
    <UpdateParameters><asp:Parameter Name="updatename" /><asp:Parameter Name="updatedate" /><asp:Parameter Name="checkdate" Type="DateTime" /></UpdateParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
