<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Info.View" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<!DOCTYPE html>
<html>
<head><title>个人档案</title></head>
<body>
<form id="Form1" runat="server">
  <uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Info_View" />
  <asp:FormView ID="FormViewInformation" runat="server" DataKeyNames="InfoID" DataSourceID="SqlDataSource1">
    <ItemTemplate>
      <table>
        <tr><td>姓名</td><td><%# Eval("Name") %></td><td rowspan="5"><img src="ShowPicture.aspx?id=<%# Eval("InfoID") %>" alt="照片" width="120" /></td></tr>
        <tr><td>性别</td><td><%# Eval("Sex") %></td></tr>
        <tr><td>婚姻</td><td><%# Eval("hunyin") %></td></tr>
        <tr><td>部门</td><td><%# Eval("Bumen") %></td></tr>
        <tr><td>编号</td><td><%# Eval("ItemNo") %></td></tr>
        <tr><td>曾用名</td><td><%# Eval("OldName") %></td></tr>
        <tr><td>民族</td><td><%# Eval("Minzu") %></td></tr>
        <tr><td>职务</td><td><%# Eval("zhiwu") %></td></tr>
        <tr><td>职称</td><td><%# Eval("Zhicheng") %></td></tr>
        <tr><td>出生日期</td><td><%# Eval("Birthday", "{0:yyyy-MM-dd}") %></td></tr>
        <tr><td>政治面貌</td><td><%# Eval("zzmm") %></td></tr>
        <tr><td>健康状况</td><td><%# Eval("jkzk") %></td></tr>
        <tr><td>籍贯</td><td><%# Eval("jiguan") %></td></tr>
        <tr><td>体重</td><td><%# Eval("weight") %></td></tr>
        <tr><td>身份证号</td><td><%# Eval("idno") %></td></tr>
        <tr><td>身高</td><td><%# Eval("height") %></td></tr>
        <tr><td>毕业院校</td><td><%# Eval("byyx") %></td></tr>
        <tr><td>家庭出身</td><td><%# Eval("chengfen") %></td></tr>
        <tr><td>专业</td><td><%# Eval("zhuanye") %></td></tr>
        <tr><td>工龄</td><td><%# Eval("gongling") %></td></tr>
        <tr><td>学历</td><td><%# Eval("xueli") %></td></tr>
        <tr><td>外语语种</td><td><%# Eval("wyyz") %></td></tr>
        <tr><td>外语水平</td><td><%# Eval("wysp") %></td></tr>
        <tr><td>普通话</td><td><%# Eval("pth") %></td></tr>
        <tr><td>粤语</td><td><%# Eval("yueyu") %></td></tr>
        <tr><td>计算机水平</td><td><%# Eval("jsj") %></td></tr>
        <tr><td>户口所在地</td><td><%# Eval("hukou") %></td></tr>
        <tr><td>家庭住址</td><td><%# Eval("address") %></td></tr>
        <tr><td>档案所在地</td><td><%# Eval("dangan") %></td></tr>
        <tr><td>爱好特长</td><td><%# Eval("love") %></td></tr>
        <tr><td>奖惩情况</td><td><%# Eval("award") %></td></tr>
        <tr><td>工作经历</td><td><%# Eval("experience") %></td></tr>
        <tr><td>家庭成员</td><td><%# Eval("family") %></td></tr>
        <tr><td>联系电话</td><td><%# Eval("contact") %></td></tr>
        <tr><td>紧急联系人</td><td><%# Eval("contact2") %></td></tr>
        <tr><td>备注</td><td><%# Eval("remarks") %></td></tr>
      </table>
      <a href="New.aspx?id=<%# Eval("InfoID") %>">修改</a> <a href="List.aspx">返回</a>
    </ItemTemplate>
    <EmptyDataTemplate>没有这份档案</EmptyDataTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT * FROM [oaInformation] WHERE [InfoID] = @InfoID">
    <SelectParameters><asp:QueryStringParameter Name="InfoID" QueryStringField="id" /></SelectParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
