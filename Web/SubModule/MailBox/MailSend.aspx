<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.MailBox.MailSend" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>写邮件</title></head>
<body>
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Mail_Send" />
<form id="form1" runat="server">
  <p>发件人：<asp:Label ID="MailFrom" runat="server" /></p>
  <p>收件人：<asp:TextBox ID="MailTo" runat="server" Width="400" />
    <asp:RequiredFieldValidator ID="MailTo2" runat="server" ControlToValidate="MailTo" ErrorMessage="请填写收件人" Display="Dynamic" />
    <asp:RegularExpressionValidator ID="Valid1" runat="server" ControlToValidate="MailTo" ErrorMessage="收件人地址格式不正确" Display="Dynamic"
      ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*(\.\w+)*" /></p>
  <p>抄　送：<asp:TextBox ID="MailCC" runat="server" Width="400" /></p>
  <p>主　题：<asp:TextBox ID="MailSubject" runat="server" Width="400" />
    <asp:RequiredFieldValidator ID="MailSubjectRequired" runat="server" ControlToValidate="MailSubject" ErrorMessage="请填写主题" Display="Dynamic" /></p>
  <p>附　件：<asp:FileUpload ID="AttFile" runat="server" /></p>
  <p><asp:TextBox ID="MailBody" runat="server" TextMode="MultiLine" Rows="12" Width="500" /></p>
  <asp:Button ID="SendDo" runat="server" Text="发送" OnClick="SendDo_Click" />
  <asp:Button ID="SendSave" runat="server" Text="存草稿" OnClick="SendSave_Click" />
  <asp:Button ID="SendCanncel" runat="server" Text="取消" OnClick="SendCanncel_Click" CausesValidation="false" />
  <asp:Label ID="LabelStats" runat="server" ForeColor="Red" />
</form>
</body>
</html>
