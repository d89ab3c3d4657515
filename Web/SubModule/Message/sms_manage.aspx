<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Message.sms_manage" %>
<!DOCTYPE html>
<html>
<head><title>手机短信管理</title></head>
<body>
<form id="Form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" DataKeyNames="SMSID" OnPageIndexChanging="GridView1_PageIndexChanging" EmptyDataText="没有短信记录">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckMeet" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:HyperLinkField DataTextField="Topic" HeaderText="主题" DataNavigateUrlFields="SMSID" DataNavigateUrlFormatString="sms_view.aspx?id={0}" />
    <asp:BoundField DataField="SenderName" HeaderText="发送人" />
    <asp:BoundField DataField="ReceiverName" HeaderText="接收人" />
    <asp:BoundField DataField="Content" HeaderText="内容" />
    <asp:BoundField DataField="Sendtime" HeaderText="发送日期" />
    <asp:BoundField DataField="Zhuangtai" HeaderText="状态" />
  </Columns>
</asp:GridView>
<p><asp:Button ID="Del" runat="server" Text="删除" OnClick="Del_Click" /></p>
</form>
</body>
</html>
