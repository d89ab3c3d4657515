<%@ Page Language="C#" Inherits="ZenviVia.Web.document.receive_docs" MasterPageFile="~/ZenviViaWeb.Master" Title="已接收公文" %>
<%@ Register Assembly="Wuqi.Webdiyer" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<p><asp:DropDownList ID="DdlYear" runat="server" /> <asp:DropDownList ID="DdlMonth" runat="server" />
  <asp:Button ID="btnSearchByDate" runat="server" Text="按月查询" OnClick="btnSearchByDate_Click" />
  标题：<asp:TextBox ID="txtSltTitle" runat="server" />
  <asp:Button ID="btnSearchBySubject" runat="server" Text="按标题查询" OnClick="btnSearchBySubject_Click" /></p>
<table width="100%">
  <tr><th>状态</th><th>标题</th><th>发送者</th><th>发送部门</th><th>发送时间</th><th>附件</th></tr>
  <asp:Repeater ID="receiveDocuments" runat="server"><ItemTemplate>
  <tr><td><%# GetStatus(Convert.ToInt32(Eval("StepStatus"))) %></td>
    <td><a href="<%# GetPage(Convert.ToInt32(Eval("StepStatus")), Convert.ToInt32(Eval("DocumentType"))) %>?id=<%# Eval("DocumentStepID") %>" target="_blank"><%# Eval("Subject") %></a></td>
    <td><%# GetFromUserName(Convert.ToInt32(Eval("SenderID"))) %></td>
    <td><%# GetFromDeptName(Convert.ToInt32(Eval("SenderID"))) %></td>
    <td><%# Eval("BeginTime") %></td>
    <td><%# GetAddonDownloadIcon(Convert.ToInt32(Eval("DocumentID"))) %></td></tr>
  </ItemTemplate></asp:Repeater>
</table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="15" OnPageChanged="AspNetPager1_PageChanged" />
</asp:Content>
