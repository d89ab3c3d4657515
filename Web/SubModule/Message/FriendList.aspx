<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Message.FriendList" EnableEventValidation="false" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head><title>好友列表</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<p><asp:Label ID="Label3" runat="server" Text="好友类型：" /><asp:DropDownList ID="ListType" runat="server">
    <asp:ListItem Value="0" Text="全部" /><asp:ListItem Value="1" Text="好友" /></asp:DropDownList>
  <asp:Button ID="SelectType" runat="server" Text="查看" OnClick="ButtonChangType_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataSourceID="SqlDataSource1" EmptyDataText="没有好友">
  <Columns>
    <asp:BoundField DataField="TrueName" HeaderText="姓名" />
    <asp:BoundField DataField="DepartmentName" HeaderText="部门" />
  </Columns>
</asp:GridView>
<asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
  SelectCommand="SELECT u.TrueName, d.DepartmentName FROM oaFriends f INNER JOIN oaUsers u ON u.UserID = f.FriendID LEFT JOIN oaptDepartment d ON d.DepartmentCode = u.DeptCode WHERE f.UserID = @UserID AND (@type = '0' OR f.FriendGroupID = @type) ORDER BY f.ID">
  <SelectParameters>
    <asp:SessionParameter Name="UserID" SessionField="userid" />
    <asp:QueryStringParameter Name="type" QueryStringField="type" DefaultValue="0" />
  </SelectParameters>
</asp:SqlDataSource>
<p>添加好友：<asp:DropDownList ID="DdlCompy" runat="server" /> <asp:DropDownList ID="DdlDept" runat="server" /> <asp:DropDownList ID="DropDownList3" runat="server" />
  <input id="Button1" runat="server" type="button" value="添加" onserverclick="Button1_ServerClick" /></p>
<cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DdlCompy" Category="Company" PromptText="请选择公司" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
<cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DdlDept" ParentControlID="DdlCompy" Category="Dept" PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod" />
<cc1:CascadingDropDown ID="CascadingDropDown3" runat="server" TargetControlID="DropDownList3" ParentControlID="DdlDept" Category="Person" PromptText="请选择人员" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownPersonMethod" />
</form>
</body>
</html>
