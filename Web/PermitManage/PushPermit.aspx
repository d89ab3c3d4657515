<%@ Page Language="C#" Inherits="ZenviVia.Web.PermitManage.PushPermit" MasterPageFile="~/ZenviViaWeb.Master" Title="权限委托" EnableEventValidation="false" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="PushPermit" />
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<p>委托人：<asp:DropDownList ID="DropDownList1" runat="server" /> <asp:DropDownList ID="DropDownList2" runat="server" /> <asp:DropDownList ID="DropDownList3" runat="server" />
  <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DropDownList1" Category="Company" PromptText="请选择公司" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
  <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DropDownList2" ParentControlID="DropDownList1" Category="Dept" PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod2" />
  <cc1:CascadingDropDown ID="CascadingDropDown3" runat="server" TargetControlID="DropDownList3" ParentControlID="DropDownList2" Category="User" PromptText="请选择人员" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetWithoutMyselfMethod" /></p>
<p>委托的功能：<br /><asp:ListBox ID="ListBox2" runat="server" SelectionMode="Multiple" Rows="10" DataTextField="PermitName" DataValueField="PermitCode" /></p>
<p>期限：<asp:TextBox ID="Date1" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Date1" ErrorMessage="*" />
  至 <asp:TextBox ID="Date2" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Date2" ErrorMessage="*" /></p>
<asp:Button ID="Button1" runat="server" Text="委托" OnClick="Button1_Click" />
</asp:Content>
