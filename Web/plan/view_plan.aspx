<%@ Page Language="C#" Inherits="view_plan" %>
<!DOCTYPE html>
<html>
<head><title>计划查询</title></head>
<body>
<form id="form1" runat="server">
  计划名称：<asp:TextBox ID="txtPlanname" runat="server" />
  类型：<asp:DropDownList ID="txtPlantype" runat="server">
    <asp:ListItem Value="0" Text="全部" /><asp:ListItem Value="1" Text="个人计划" /><asp:ListItem Value="2" Text="部门计划" /><asp:ListItem Value="3" Text="公司计划" />
  </asp:DropDownList>
  开始日期晚于：<asp:TextBox ID="txtBegindate" runat="server" />
  结束日期早于：<asp:TextBox ID="txtEnddate" runat="server" />
  创建人：<asp:TextBox ID="txtCreater" runat="server" />
  负责人：<asp:DropDownList ID="txtAuthor" runat="server" AppendDataBoundItems="true" DataSourceID="SqlDataSourceAuthor"
    DataTextField="TrueName" DataValueField="TrueName"><asp:ListItem Value="" Text="全部" /></asp:DropDownList>
  <asp:SqlDataSource ID="SqlDataSourceAuthor" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT TrueName FROM oaUsers WHERE isDel=0 ORDER BY UserID" />
  <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
  <asp:Label ID="Label1" runat="server" />
  <asp:GridView ID="PlanManage" runat="server" AllowPaging="true" PageSize="15" EmptyDataText="没有计划"
    OnRowDeleting="PlanManageRowDeleting" OnPageIndexChanging="PlanManage_PageIndexChanging">
    <Columns>
      <asp:BoundField DataField="PlanName" HeaderText="计划名称" />
      <asp:BoundField DataField="PlanContent" HeaderText="内容" />
      <asp:BoundField DataField="PlanBeginDate" HeaderText="开始" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField DataField="PlanEndDate" HeaderText="结束" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField DataField="PlanCreaterName" HeaderText="创建人" />
      <asp:BoundField DataField="PlanManagerName" HeaderText="负责人" />
    </Columns>
  </asp:GridView>
  <asp:Label ID="lblTotal" runat="server" />
</form>
</body>
</html>
