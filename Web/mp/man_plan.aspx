<%@ Page Language="C#" Inherits="man_plan" %>
<%@ Register Assembly="Wuqi.Webdiyer" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><title>我的计划</title></head>
<body>
<form id="form1" runat="server">
  <asp:Button ID="Button3" runat="server" Text="返回日历" OnClick="Button3_Click" />
  <asp:TextBox ID="txtTitle" runat="server" />
  <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
  <asp:GridView ID="GridViewPlan" runat="server" AutoGenerateColumns="false" DataKeyNames="PlanID" EmptyDataText="没有计划">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckRow" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="PlanName" HeaderText="计划名称" />
      <asp:TemplateField HeaderText="完成"><ItemTemplate><%# IsFinal(Eval("PlanCompletedPercent")) %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="重要"><ItemTemplate><%# IsImport(Eval("PlanStatus")) %></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="PlanCreateTime" HeaderText="创建时间" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
  <asp:Button ID="Button2" runat="server" Text="删除" OnClick="Button2_Click" OnClientClick="return confirm('确定删除选中的计划？');" />
</form>
</body>
</html>
