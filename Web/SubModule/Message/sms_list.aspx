<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Message.sms_list" %>
<!DOCTYPE html>
<html>
<head><title>我的手机短信</title></head>
<body>
<form id="Form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" OnPageIndexChanging="GridView1_PageIndexChanging" EmptyDataText="没有短信记录">
  <Columns>
    <asp:HyperLinkField DataTextField="Topic" HeaderText="主题" DataNavigateUrlFields="SMSID" DataNavigateUrlFormatString="sms_view.aspx?id={0}" />
    <asp:BoundField DataField="ReceiverName" HeaderText="接收人" />
    <asp:BoundField DataField="Content" HeaderText="内容" />
    <asp:BoundField DataField="Sendtime" HeaderText="发送日期" />
    <asp:BoundField DataField="Zhuangtai" HeaderText="状态" />
  </Columns>
</asp:GridView>
</form>
</body>
</html>
