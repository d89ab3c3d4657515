<%@ Page Language="C#" Inherits="contact_editcolleague" EnableEventValidation="false" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head><title>同事通讯录</title></head>
<body>
<form id="form1" runat="server">
  <uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Colleague_Edit" />
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:FormView ID="FormView1" runat="server" DataKeyNames="ContactID" DataSourceID="SqlDataSource1" OnItemUpdating="Fv_OnItemUpdating">
    <ItemTemplate>
      <table>
        <tr><td>姓名</td><td><%# Eval("UserName") %></td></tr>
        <tr><td>公司</td><td><%# Eval("CompanyName") %></td></tr>
        <tr><td>部门</td><td><%# Eval("DepartmentName") %></td></tr>
        <tr><td>职位</td><td><%# Eval("PositionName") %></td></tr>
        <tr><td>手机</td><td><%# Eval("UserMobile") %></td></tr>
        <tr><td>电话</td><td><%# Eval("UserTel") %></td></tr>
        <tr><td>地址</td><td><%# Eval("UserAddress") %></td></tr>
        <tr><td>MSN</td><td><%# Eval("UserMSN") %></td></tr>
        <tr><td>备注</td><td><%# Eval("UserRemarks") %></td></tr>
      </table>
    </ItemTemplate>
    <EditItemTemplate>
      <table>
        <tr><td>姓名</td><td><asp:TextBox ID="UserName" runat="server" Text='<%# Bind("UserName") %>' /></td></tr>
        <tr><td>公司</td><td><asp:DropDownList ID="UserCompany" runat="server" /></td></tr>
        <tr><td>部门</td><td><asp:DropDownList ID="UserDeptCode" runat="server" /></td></tr>
        <tr><td>职位</td><td><asp:DropDownList ID="UserMinistration" runat="server" DataSourceID="SqlPositions" DataTextField="PositionName" DataValueField="PositionCode" SelectedValue='<%# Eval("UserMinistration") %>' /></td></tr>
        <tr><td>手机</td><td><asp:TextBox ID="UserMobile" runat="server" Text='<%# Bind("UserMobile") %>' /></td></tr>
        <tr><td>电话</td><td><asp:TextBox ID="UserTel" runat="server" Text='<%# Bind("UserTel") %>' /></td></tr>
        <tr><td>地址</td><td><asp:TextBox ID="UserAddress" runat="server" Text='<%# Bind("UserAddress") %>' /></td></tr>
        <tr><td>MSN</td><td><asp:TextBox ID="UserMSN" runat="server" Text='<%# Bind("UserMSN") %>' /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="UserRemarks" runat="server" Text='<%# Bind("UserRemarks") %>' /></td></tr>
      </table>
      <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="UserCompany" SelectedValue='<%# Eval("UserCompany") %>' Category="Company" PromptText="请选择公司"
        ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
      <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="UserDeptCode" SelectedValue='<%# Eval("UserDeptCode") %>' ParentControlID="UserCompany" Category="Dept"
        PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod2" />
      <asp:Button ID="UpdateButton" runat="server" CommandName="Update" Text="保存" />
    </EditItemTemplate>
    <InsertItemTemplate>
      <table>
        <tr><td>姓名</td><td><asp:TextBox ID="UserName" runat="server" Text='<%# Bind("UserName") %>' /></td></tr>
        <tr><td>公司</td><td><asp:DropDownList ID="UserCompany" runat="server" SelectedValue='<%# Bind("UserCompany") %>' /></td></tr>
        <tr><td>部门</td><td><asp:DropDownList ID="UserDeptCode" runat="server" SelectedValue='<%# Bind("UserDeptCode") %>' /></td></tr>
        <tr><td>职位</td><td><asp:DropDownList ID="UserMinistration" runat="server" DataSourceID="SqlPositions" DataTextField="PositionName" DataValueField="PositionCode" SelectedValue='<%# Bind("UserMinistration") %>' /></td></tr>
        <tr><td>手机</td><td><asp:TextBox ID="UserMobile" runat="server" Text='<%# Bind("UserMobile") %>' /></td></tr>
        <tr><td>电话</td><td><asp:TextBox ID="UserTel" runat="server" Text='<%# Bind("UserTel") %>' /></td></tr>
        <tr><td>地址</td><td><asp:TextBox ID="UserAddress" runat="server" Text='<%# Bind("UserAddress") %>' /></td></tr>
        <tr><td>MSN</td><td><asp:TextBox ID="UserMSN" runat="server" Text='<%# Bind("UserMSN") %>' /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="UserRemarks" runat="server" Text='<%# Bind("UserRemarks") %>' /></td></tr>
      </table>
      <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="UserCompany" Category="Company" PromptText="请选择公司"
        ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
      <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="UserDeptCode" ParentControlID="UserCompany" Category="Dept"
        PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod2" />
      <asp:Button ID="InsertButton" runat="server" CommandName="Insert" Text="保存" />
    </InsertItemTemplate>
    <EmptyDataTemplate>没有这条通讯录</EmptyDataTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlPositions" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT PositionCode, PositionName FROM oaptPosition ORDER BY PositionOrder" />
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT c.*, p.CompanyName, d.DepartmentName, o.PositionName FROM oaColleagueContacts c LEFT JOIN oaptCompany p ON p.CompanyCode = c.UserCompany LEFT JOIN oaptDepartment d ON d.DepartmentCode = c.UserDeptCode LEFT JOIN oaptPosition o ON o.PositionCode = c.UserMinistration WHERE c.ContactID = @cid"
    InsertCommand="INSERT INTO oaColleagueContacts (AddUser, UserName, UserCompany, UserDeptCode, UserMinistration, UserMobile, UserTel, UserAddress, UserMSN, UserRemarks) VALUES (@AddUser, @UserName, @UserCompany, @UserDeptCode, @UserMinistration, @UserMobile, @UserTel, @UserAddress, @UserMSN, @UserRemarks)"
    UpdateCommand="UPDATE oaColleagueContacts SET UserName = @UserName, UserCompany = @UserCompany, UserDeptCode = @UserDeptCode, UserMinistration = @UserMinistration, UserMobile = @UserMobile, UserTel = @UserTel, UserAddress = @UserAddress, UserMSN = @UserMSN, UserRemarks = @UserRemarks WHERE ContactID = @ContactID">
    <SelectParameters><asp:QueryStringParameter Name="cid" QueryStringField="cid" /></SelectParameters>
    <InsertParameters><asp:SessionParameter Name="AddUser" SessionField="userid" /></InsertParameters>
    <UpdateParameters><asp:Parameter Name="UserCompany" /><asp:Parameter Name="UserDeptCode" /><asp:Parameter Name="UserMinistration" /></UpdateParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
