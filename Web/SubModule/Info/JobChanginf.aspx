<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Info.JobChanginf" EnableEventValidation="false" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head><title>职位变动记录</title>
<script type="text/javascript">
function check() { if (!document.getElementById('DdlCompy').value) { alert('请选择公司'); return false; } return true; }
function check2() { var u = document.getElementById('DropDownList3').value; if (!u || u == '0') { alert('请选择人员'); return false; } return true; }
</script>
</head>
<body>
<form id="form1" runat="server">
  <uc:UserAllow ID="UserAllow1" runat="server" PermitValue="JobChange_List" />
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  公司 <asp:DropDownList ID="DdlCompy" runat="server" OnSelectedIndexChanged="DdlCompy_SelectedIndexChanged" />
  部门 <asp:DropDownList ID="DdlDept" runat="server" />
  人员 <asp:DropDownList ID="DropDownList3" runat="server" />
  <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DdlCompy" Category="Company" PromptText="请选择公司"
    ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DdlDept" ParentControlID="DdlCompy" Category="Dept"
    PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod2" />
  <cc1:CascadingDropDown ID="CascadingDropDown3" runat="server" TargetControlID="DropDownList3" ParentControlID="DdlDept" Category="Person"
    PromptText="请选择人员" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownPersonMethod" />
  <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
  <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
  <h3><asp:Label ID="LblTitle" runat="server" Text="职位变动记录" /></h3>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" DataKeyNames="id"
    OnPageIndexChanging="GridView1_PageIndexChanging" EmptyDataText="没有记录">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckMeet" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="编号" DataField="id" />
      <asp:HyperLinkField HeaderText="姓名" DataTextField="username" DataNavigateUrlFields="userid" DataNavigateUrlFormatString="JobChanginf.aspx?theuid={0}" />
      <asp:BoundField HeaderText="原职位" DataField="oldjob" />
      <asp:BoundField HeaderText="新职位" DataField="changjob" />
      <asp:BoundField HeaderText="变动日期" DataField="changdate" DataFormatString="{0:yyyy-MM-dd}" />
    </Columns>
  </asp:GridView>
  <asp:Button ID="BtnDel" runat="server" Text="删除" OnClick="Del_Click" OnClientClick="return confirm('确定要删除所选记录吗?');" />
  <asp:FormView ID="FormView1" runat="server" DataKeyNames="id" DataSourceID="SqlDataSource1" AllowPaging="true" Visible="false">
    <ItemTemplate>
      <table>
        <tr><td>姓名</td><td><%# Eval("username") %></td></tr>
        <tr><td>原职位</td><td><%# Eval("oldjob") %></td></tr>
        <tr><td>新职位</td><td><%# Eval("changjob") %></td></tr>
        <tr><td>变动日期</td><td><%# Eval("changdate", "{0:yyyy-MM-dd}") %></td></tr>
      </table>
      <a href="AddChangeJob.aspx?id=<%# Eval("id") %>">修改</a> <a href="AddChangeJob.aspx?id=<%# Eval("id") %>&amp;action=del" onclick="return confirm('确定删除吗?');">删除</a>
    </ItemTemplate>
    <EmptyDataTemplate>没有记录</EmptyDataTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT b.*, (SELECT a.TrueName FROM oaUsers a WHERE a.UserID = b.userid) AS username FROM [oaChangjob] b WHERE b.userid = @theuid ORDER BY b.id DESC">
    <SelectParameters><asp:Parameter Name="theuid" /></SelectParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
