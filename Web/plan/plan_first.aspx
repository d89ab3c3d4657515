<%@ Page Language="C#" Inherits="ZenviVia.Web.plan.plan_first" %>
<!DOCTYPE html>
<html>
<head><title>工作计划日历</title>
<style type="text/css">
.weekend { background:#f4f4f4; } .othermonth { color:#aaa; }
.font-black { color:black; } .font-red { color:red; } .font-blue { color:blue; } .font-brown { color:brown; }
</style>
<script type="text/javascript">
function wo(url, w, h, t, l, s) { window.open(url, '_blank', 'width=' + w + ',height=' + h + ',scrollbars=' + s); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:DropDownList ID="DdlYear" runat="server" />
  <asp:DropDownList ID="DdlMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlMonth_SelectedIndexChanged" />
  <asp:Button ID="Button1" runat="server" Text="确定" OnClick="DdlMonth_SelectedIndexChanged" />
  计划名称：<asp:TextBox ID="txtTitle" runat="server" />
  <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
  <asp:Calendar ID="Calendar1" runat="server" Width="100%" ShowNextPrevMonth="false" OnInit="Calendar1_OnInit" OnDayRender="Calendar1_OnDayRender"
    OnSelectionChanged="Calendar1_SelectionChanged" />
</form>
</body>
</html>
