<%@ Page Language="C#" Inherits="ZenviVia.Web.LoginCount" MasterPageFile="~/ZenviViaWeb.Master" Title="登录统计" EnableEventValidation="false" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<p><asp:DropDownList ID="DdlYear" runat="server" /> <asp:DropDownList ID="DdlMonth" runat="server" />
  <asp:DropDownList ID="DdlCompy" runat="server" /> <asp:DropDownList ID="DdlDept" runat="server" /> <asp:DropDownList ID="DropDownList3" runat="server" />
  <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DdlCompy" Category="Company" PromptText="请选择公司" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DdlDept" ParentControlID="DdlCompy" Category="Dept" PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown3" runat="server" TargetControlID="DropDownList3" ParentControlID="DdlDept" Category="User" PromptText="请选择人员" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownPersonMethod" />
  <asp:Button ID="btnSearch" runat="server" Text="统计" OnClick="btnSearch_Click" /></p>
<table id="Table1" runat="server" border="1"></table>
</asp:Content>
