<%@ Page Language="C#" Inherits="ZenviVia.Web.UserSetting" MasterPageFile="~/ZenviViaWeb.Master" Title="个人设置" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<cc1:TabContainer ID="TabContainer1" runat="server">
  <cc1:TabPanel ID="TabPanel1" runat="server" HeaderText="个人资料">
    <asp:FormView ID="FormView1" runat="server" DataSourceID="SqlDataSource1">
      <ItemTemplate>
        <p>用户名：<%# Eval("UserName") %></p>
        <p>姓名：<%# Eval("TrueName") %></p>
        <p>部门：<%# Eval("DepartmentName") %></p>
        <p>邮箱：<%# Eval("Email") %></p>
      </ItemTemplate>
    </asp:FormView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
      SelectCommand="SELECT u.[UserName], u.[TrueName], u.[Email], d.[DepartmentName] FROM [oaUsers] u LEFT JOIN [oaptDepartment] d ON d.[DepartmentCode] = u.[DeptCode] WHERE u.[UserID] = @UserID">
      <SelectParameters><asp:SessionParameter Name="UserID" SessionField="userid" /></SelectParameters>
    </asp:SqlDataSource>
  </cc1:TabPanel>
  <cc1:TabPanel ID="TabPanel5" runat="server" HeaderText="提醒方式">
    <asp:DropDownList ID="asdf" runat="server">
      <asp:ListItem Value="0" Text="不提醒" /><asp:ListItem Value="1" Text="弹出窗口提醒" /><asp:ListItem Value="2" Text="短信提醒" />
    </asp:DropDownList>
    <asp:Button ID="AlertSwitch" runat="server" Text="保存" OnClick="AlertSwitch_Click" />
  </cc1:TabPanel>
  <cc1:TabPanel ID="TabPanel3" runat="server" HeaderText="修改密码">
    <asp:ChangePassword ID="ChangePassword1" runat="server">
      <ChangePasswordTemplate>
        <p>原密码：<asp:TextBox ID="CurrentPassword" runat="server" TextMode="Password" /></p>
        <p>新密码：<asp:TextBox ID="NewPassword" runat="server" TextMode="Password" /></p>
        <asp:Button ID="ChangePasswordPushButton" runat="server" Text="修改密码" OnClick="ChangePasswordPushButton_Click" />
      </ChangePasswordTemplate>
    </asp:ChangePassword>
    <asp:Label ID="Label2" runat="server" ForeColor="Red" />
  </cc1:TabPanel>
  <cc1:TabPanel ID="TabPanel2" runat="server" HeaderText="切换帐号">
    <asp:DropDownList ID="DropDownList1" runat="server" DataSourceID="SqlDataSource2" DataTextField="TrueName" DataValueField="UserID" />
    <asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
      SelectCommand="SELECT DISTINCT oaUsers.TrueName, oaptUserAuthorized.UserID FROM oaptUserAuthorized INNER JOIN oaUsers ON oaptUserAuthorized.UserID = oaUsers.UserID WHERE (oaptUserAuthorized.StarTime < GETDATE()) AND (oaptUserAuthorized.EndTime > GETDATE()) AND oaptUserAuthorized.[AuthID] = @AuthID">
      <SelectParameters><asp:SessionParameter Name="AuthID" SessionField="userid" /></SelectParameters>
    </asp:SqlDataSource>
    <asp:Button ID="BtnSwitch" runat="server" Text="切换" OnClick="BtnSwitch_Click" />
  </cc1:TabPanel>
</cc1:TabContainer>
</asp:Content>
