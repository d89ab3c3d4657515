<%@ Page Language="C#" MasterPageFile="~/ZenviViaWeb.Master" Inherits="ZenviVia.Web.SubModule.Message.sms_view" Title="查看手机短信" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<h3><asp:Label ID="lblSubject" runat="server" /></h3>
<p>接收人：<asp:Label ID="lblReceiveUser" runat="server" /></p>
<p>接收人部门：<asp:Label ID="lblReceiverDepartment" runat="server" /></p>
<p>发送日期：<asp:Label ID="lblSentDate" runat="server" /></p>
<p>内容：<asp:Label ID="lblContent" runat="server" /></p>
</asp:Content>
