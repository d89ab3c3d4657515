<%@ Page Language="C#" MasterPageFile="~/ZenviViaWeb.Master" Inherits="ZenviVia.Web.SubModule.Meeting.List" Title="会议管理" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Meeting_List" />
  <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="ID" AutoGenerateColumns="False" Width="100%" EmptyDataText="没有会议">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckMeet" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Title" HeaderText="会议主题" />
      <asp:BoundField DataField="Place" HeaderText="地点" />
      <asp:BoundField DataField="MeetTime" HeaderText="时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
    </Columns>
  </asp:GridView>
  <asp:Button ID="Button3" runat="server" Text="删除选中的会议" OnClick="Del_Click" />
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT ID, Title, Place, MeetTime FROM oaMeeting ORDER BY MeetTime DESC" />
</asp:Content>
