<%@ Page Language="C#" Inherits="trial_manage" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>试用申请</title></head>
<body>
<uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Trial_Manage" />
<form id="form1" runat="server">
  <asp:GridView ID="Trial_Manage" runat="server" DataKeyNames="id" AllowPaging="true" PageSize="15" OnPageIndexChanging="Trial_Manage_PageIndexChanging">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckRole" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Company" HeaderText="公司" />
      <asp:BoundField DataField="Name" HeaderText="联系人" />
      <asp:BoundField DataField="Phone" HeaderText="电话" />
      <asp:BoundField DataField="Email" HeaderText="电子邮件" />
      <asp:TemplateField HeaderText="状态"><ItemTemplate>
        <span style="color:<%# Eval("Color") %>"><%# Eval("IsPass") %></span>
        <a href="/trial/do.aspx?nid=<%# Eval("id") %>&amp;action=pass" style="display:<%# Eval("Visible") %>">通过审核</a>
      </ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:Button ID="Button1" runat="server" Text="删除" OnClick="Button1_Click" />
</form>
</body>
</html>
