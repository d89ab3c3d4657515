<%@ Control Language="C#" Inherits="ZenviVia.Web.LeftMenu" %>
<script type="text/javascript">
function showMenu(n, prefix, a) {
  var d = document.getElementById(prefix + n);
  if (d) d.style.display = d.style.display == 'none' ? '' : 'none';
}
</script>
<div id="leftmenu"><%= Menu() %></div>
