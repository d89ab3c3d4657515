<%@ Page Language="C#" MasterPageFile="~/ZenviViaWeb.Master" Inherits="ZenviVia.Web.business.man" Title="我的业务" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <div>
    <asp:DropDownList ID="DdlYear" runat="server" /> <asp:DropDownList ID="DdlMonth" runat="server" /> <asp:DropDownList ID="DdlDay" runat="server" />
    <asp:Button ID="btnSearchByDate" runat="server" Text="按日期查询" OnClick="btnSearchByDate_Click" />
    客户名称 <asp:TextBox ID="subject" runat="server" />
    <asp:Button ID="btnSearchBySubject" runat="server" Text="按名称查询" OnClick="btnSearchBySubject_Click" />
  </div>
  <asp:GridView ID="grvBusinesses" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%"
    OnPageIndexChanging="grvBusinesses_PageIndexChanging" EmptyDataText="没有业务记录">
    <Columns>
      <asp:BoundField DataField="CustomerName" HeaderText="客户名称" />
      <asp:BoundField DataField="SerialNumber" HeaderText="登记编号" />
      <asp:BoundField DataField="BusinessIndustry" HeaderText="经营行业" />
      <asp:BoundField DataField="Tel" HeaderText="电话" />
      <asp:BoundField DataField="Address" HeaderText="地址" />
      <asp:BoundField DataField="ArchiveDate" HeaderText="归档日期" DataFormatString="{0:yyyy-MM-dd}" />
    </Columns>
  </asp:GridView>
</asp:Content>
