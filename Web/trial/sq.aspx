<%@ Page Language="C#" Inherits="ZenviVia.Web.trial.sq" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>申请试用</title></head>
<body>
<form id="form1" runat="server">
  <h2>申请试用</h2>
  <p>公司名称：<input id="company" type="text" runat="server" /></p>
  <p>联系人：<input id="name" type="text" runat="server" />
    职务：<select id="station" runat="server"><option>总经理</option><option>部门经理</option><option>行政人员</option><option>其他</option></select></p>
  <p>电子邮件：<input id="email" type="text" runat="server" /> 电话：<input id="phone" type="text" runat="server" /></p>
  <p>公司网址：<input id="web" type="text" runat="server" /></p>
  <p>公司性质：<select id="gsatt" runat="server"><option>民营企业</option><option>国有企业</option><option>外资企业</option><option>事业单位</option><option>其他</option></select>
    公司规模：<select id="gsgm" runat="server"><option>50人以下</option><option>50-200人</option><option>200-500人</option><option>500人以上</option></select>
    成立年限：<select id="year" runat="server"><option>1年以内</option><option>1-3年</option><option>3-10年</option><option>10年以上</option></select></p>
  <p>项目预算：<input id="xmys" type="text" runat="server" />
    省份：<select id="province" runat="server"><option>北京</option><option>上海</option><option>广东</option><option>江苏</option><option>浙江</option><option>其他</option></select></p>
  <p>地址：<input id="address" type="text" runat="server" size="60" /></p>
  <p>公司简介：<br /><textarea id="summary" runat="server" rows="4" cols="60"></textarea></p>
  <p>从何得知：<select id="visitfrom" runat="server"><option>搜索引擎</option><option>朋友介绍</option><option>广告</option><option>其他</option></select></p>
  <p>备注：<br /><textarea id="note" runat="server" rows="3" cols="60"></textarea></p>
  <asp:Button ID="Button1" runat="server" Text="提交申请" OnClick="Button1_Click" />
</form>
</body>
</html>
