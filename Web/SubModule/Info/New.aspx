<%@ Page Language="C#" Inherits="ZenviVia.Web.SubModule.Info.New" EnableEventValidation="false" %>
<%@ Register TagPrefix="uc" TagName="UserAllow" Src="~/UserAllow.ascx" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>个人档案</title></head>
<body>
<form id="form1" runat="server">
  <uc:UserAllow ID="UserAllow1" runat="server" PermitValue="Info_Edit" />
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:FormView ID="FormViewInformation" runat="server" DataKeyNames="InfoID" DataSourceID="SqlDataSource1" DefaultMode="Insert"
    OnItemInserting="FormViewInformation_OnItemInserting" OnItemUpdating="FormViewInformation_OnItemUpdating" OnItemUpdated="FormViewInformation_OnItemUpdated">
    <InsertItemTemplate>
      <table>
        <tr><td>姓名</td><td><asp:Label ID="username" runat="server" /></td></tr>
        <tr><td>性别</td><td><asp:DropDownList ID="Sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>婚姻</td><td><asp:DropDownList ID="hunyin" runat="server"><asp:ListItem>未婚</asp:ListItem><asp:ListItem>已婚</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>部门</td><td><asp:DropDownList ID="DdlCompy" runat="server" /> <asp:DropDownList ID="DdlDept" runat="server" />
          <cc1:CascadingDropDown ID="CascadingDropDown1" runat="server" TargetControlID="DdlCompy" Category="Company" PromptText="请选择公司"
            ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownMethod" />
          <cc1:CascadingDropDown ID="CascadingDropDown2" runat="server" TargetControlID="DdlDept" ParentControlID="DdlCompy" Category="Dept"
            PromptText="请选择部门" ServicePath="~/plan/AutoComplete.asmx" ServiceMethod="GetDropDownDeptMethod2" /></td></tr>
        <tr><td>编号</td><td><asp:TextBox ID="ItemNo" runat="server" Text='<%# Bind("ItemNo") %>' /></td></tr>
        <tr><td>曾用名</td><td><asp:TextBox ID="OldName" runat="server" Text='<%# Bind("OldName") %>' /></td></tr>
        <tr><td>民族</td><td><asp:TextBox ID="Minzu" runat="server" Text='<%# Bind("Minzu") %>' /></td></tr>
        <tr><td>职务</td><td><asp:TextBox ID="zhiwu" runat="server" Text='<%# Bind("zhiwu") %>' /></td></tr>
        <tr><td>职称</td><td><asp:TextBox ID="Zhicheng" runat="server" Text='<%# Bind("Zhicheng") %>' /></td></tr>
        <tr><td>出生日期</td><td><asp:TextBox ID="Birthday" runat="server" Text='<%# Bind("Birthday", "{0:yyyy-MM-dd}") %>' /></td></tr>
        <tr><td>政治面貌</td><td><asp:TextBox ID="zzmm" runat="server" Text='<%# Bind("zzmm") %>' /></td></tr>
        <tr><td>健康状况</td><td><asp:TextBox ID="jkzk" runat="server" Text='<%# Bind("jkzk") %>' /></td></tr>
        <tr><td>籍贯</td><td><asp:TextBox ID="jiguan" runat="server" Text='<%# Bind("jiguan") %>' /></td></tr>
        <tr><td>体重</td><td><asp:TextBox ID="weight" runat="server" Text='<%# Bind("weight") %>' /></td></tr>
        <tr><td>身份证号</td><td><asp:TextBox ID="idno" runat="server" Text='<%# Bind("idno") %>' /></td></tr>
        <tr><td>身高</td><td><asp:TextBox ID="height" runat="server" Text='<%# Bind("height") %>' /></td></tr>
        <tr><td>毕业院校</td><td><asp:TextBox ID="byyx" runat="server" Text='<%# Bind("byyx") %>' /></td></tr>
        <tr><td>家庭出身</td><td><asp:TextBox ID="chengfen" runat="server" Text='<%# Bind("chengfen") %>' /></td></tr>
        <tr><td>专业</td><td><asp:TextBox ID="zhuanye" runat="server" Text='<%# Bind("zhuanye") %>' /></td></tr>
        <tr><td>工龄</td><td><asp:TextBox ID="gongling" runat="server" Text='<%# Bind("gongling") %>' /></td></tr>
        <tr><td>学历</td><td><asp:TextBox ID="xueli" runat="server" Text='<%# Bind("xueli") %>' /></td></tr>
        <tr><td>外语语种</td><td><asp:TextBox ID="wyyz" runat="server" Text='<%# Bind("wyyz") %>' /></td></tr>
        <tr><td>外语水平</td><td><asp:TextBox ID="wysp" runat="server" Text='<%# Bind("wysp") %>' /></td></tr>
        <tr><td>普通话</td><td><asp:TextBox ID="pth" runat="server" Text='<%# Bind("pth") %>' /></td></tr>
        <tr><td>粤语</td><td><asp:TextBox ID="yueyu" runat="server" Text='<%# Bind("yueyu") %>' /></td></tr>
        <tr><td>计算机水平</td><td><asp:TextBox ID="jsj" runat="server" Text='<%# Bind("jsj") %>' /></td></tr>
        <tr><td>户口所在地</td><td><asp:TextBox ID="hukou" runat="server" Text='<%# Bind("hukou") %>' /></td></tr>
        <tr><td>家庭住址</td><td><asp:TextBox ID="address" runat="server" Text='<%# Bind("address") %>' /></td></tr>
        <tr><td>档案所在地</td><td><asp:TextBox ID="dangan" runat="server" Text='<%# Bind("dangan") %>' /></td></tr>
        <tr><td>爱好特长</td><td><asp:TextBox ID="love" runat="server" Text='<%# Bind("love") %>' /></td></tr>
        <tr><td>奖惩情况</td><td><asp:TextBox ID="award" runat="server" Text='<%# Bind("award") %>' /></td></tr>
        <tr><td>工作经历</td><td><asp:TextBox ID="experience" runat="server" Text='<%# Bind("experience") %>' /></td></tr>
        <tr><td>家庭成员</td><td><asp:TextBox ID="family" runat="server" Text='<%# Bind("family") %>' /></td></tr>
        <tr><td>联系电话</td><td><asp:TextBox ID="contact" runat="server" Text='<%# Bind("contact") %>' /></td></tr>
        <tr><td>紧急联系人</td><td><asp:TextBox ID="contact2" runat="server" Text='<%# Bind("contact2") %>' /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="remarks" runat="server" Text='<%# Bind("remarks") %>' /></td></tr>
        <tr><td>照片</td><td><asp:FileUpload ID="FileUpload1" runat="server" /></td></tr>
      </table>
      <asp:Button ID="InsertButton" runat="server" CommandName="Insert" Text="保存" />
    </InsertItemTemplate>
    <EditItemTemplate>
      <table>
        <tr><td>姓名</td><td><%# Eval("Name") %></td></tr>
        <tr><td>性别</td><td><asp:DropDownList ID="Sex" runat="server" SelectedValue='<%# Bind("Sex") %>'><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>婚姻</td><td><asp:DropDownList ID="hunyin" runat="server" SelectedValue='<%# Bind("hunyin") %>'><asp:ListItem>未婚</asp:ListItem><asp:ListItem>已婚</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>部门</td><td><asp:TextBox ID="Bumen" runat="server" Text='<%# Bind("Bumen") %>' /></td></tr>
        <tr><td>编号</td><td><asp:TextBox ID="ItemNo" runat="server" Text='<%# Bind("ItemNo") %>' /></td></tr>
        <tr><td>曾用名</td><td><asp:TextBox ID="OldName" runat="server" Text='<%# Bind("OldName") %>' /></td></tr>
        <tr><td>民族</td><td><asp:TextBox ID="Minzu" runat="server" Text='<%# Bind("Minzu") %>' /></td></tr>
        <tr><td>职务</td><td><asp:TextBox ID="zhiwu" runat="server" Text='<%# Bind("zhiwu") %>' /></td></tr>
        <tr><td>职称</td><td><asp:TextBox ID="Zhicheng" runat="server" Text='<%# Bind("Zhicheng") %>' /></td></tr>
        <tr><td>出生日期</td><td><asp:TextBox ID="Birthday" runat="server" Text='<%# Bind("Birthday", "{0:yyyy-MM-dd}") %>' /></td></tr>
        <tr><td>政治面貌</td><td><asp:TextBox ID="zzmm" runat="server" Text='<%# Bind("zzmm") %>' /></td></tr>
        <tr><td>健康状况</td><td><asp:TextBox ID="jkzk" runat="server" Text='<%# Bind("jkzk") %>' /></td></tr>
        <tr><td>籍贯</td><td><asp:TextBox ID="jiguan" runat="server" Text='<%# Bind("jiguan") %>' /></td></tr>
        <tr><td>体重</td><td><asp:TextBox ID="weight" runat="server" Text='<%# Bind("weight") %>' /></td></tr>
        <tr><td>身份证号</td><td><asp:TextBox ID="idno" runat="server" Text='<%# Bind("idno") %>' /></td></tr>
        <tr><td>身高</td><td><asp:TextBox ID="height" runat="server" Text='<%# Bind("height") %>' /></td></tr>
        <tr><td>毕业院校</td><td><asp:TextBox ID="byyx" runat="server" Text='<%# Bind("byyx") %>' /></td></tr>
        <tr><td>家庭出身</td><td><asp:TextBox ID="chengfen" runat="server" Text='<%# Bind("chengfen") %>' /></td></tr>
        <tr><td>专业</td><td><asp:TextBox ID="zhuanye" runat="server" Text='<%# Bind("zhuanye") %>' /></td></tr>
        <tr><td>工龄</td><td><asp:TextBox ID="gongling" runat="server" Text='<%# Bind("gongling") %>' /></td></tr>
        <tr><td>学历</td><td><asp:TextBox ID="xueli" runat="server" Text='<%# Bind("xueli") %>' /></td></tr>
        <tr><td>外语语种</td><td><asp:TextBox ID="wyyz" runat="server" Text='<%# Bind("wyyz") %>' /></td></tr>
        <tr><td>外语水平</td><td><asp:TextBox ID="wysp" runat="server" Text='<%# Bind("wysp") %>' /></td></tr>
        <tr><td>普通话</td><td><asp:TextBox ID="pth" runat="server" Text='<%# Bind("pth") %>' /></td></tr>
        <tr><td>粤语</td><td><asp:TextBox ID="yueyu" runat="server" Text='<%# Bind("yueyu") %>' /></td></tr>
        <tr><td>计算机水平</td><td><asp:TextBox ID="jsj" runat="server" Text='<%# Bind("jsj") %>' /></td></tr>
        <tr><td>户口所在地</td><td><asp:TextBox ID="hukou" runat="server" Text='<%# Bind("hukou") %>' /></td></tr>
        <tr><td>家庭住址</td><td><asp:TextBox ID="address" runat="server" Text='<%# Bind("address") %>' /></td></tr>
        <tr><td>档案所在地</td><td><asp:TextBox ID="dangan" runat="server" Text='<%# Bind("dangan") %>' /></td></tr>
        <tr><td>爱好特长</td><td><asp:TextBox ID="love" runat="server" Text='<%# Bind("love") %>' /></td></tr>
        <tr><td>奖惩情况</td><td><asp:TextBox ID="award" runat="server" Text='<%# Bind("award") %>' /></td></tr>
        <tr><td>工作经历</td><td><asp:TextBox ID="experience" runat="server" Text='<%# Bind("experience") %>' /></td></tr>
        <tr><td>家庭成员</td><td><asp:TextBox ID="family" runat="server" Text='<%# Bind("family") %>' /></td></tr>
        <tr><td>联系电话</td><td><asp:TextBox ID="contact" runat="server" Text='<%# Bind("contact") %>' /></td></tr>
        <tr><td>紧急联系人</td><td><asp:TextBox ID="contact2" runat="server" Text='<%# Bind("contact2") %>' /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="remarks" runat="server" Text='<%# Bind("remarks") %>' /></td></tr>
        <tr><td>照片</td><td><img src="ShowPicture.aspx?id=<%# Eval("InfoID") %>" alt="" width="90" /> <asp:FileUpload ID="FileUpload1" runat="server" /></td></tr>
      </table>
      <asp:HiddenField ID="Time" runat="server" Value='<%# Bind("updatetime") %>' />
      <asp:Button ID="UpdateButton" runat="server" CommandName="Update" Text="保存" />
    </EditItemTemplate>
  </asp:FormView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="SELECT * FROM [oaInformation] WHERE [InfoID] = @InfoID"
    InsertCommand="INSERT INTO [oaInformation] ([userid], [Name], [Sex], [Bumen], [hunyin], [ItemNo], [OldName], [Minzu], [zhiwu], [Zhicheng], [Birthday], [zzmm], [jkzk], [jiguan], [weight], [idno], [height], [byyx], [chengfen], [zhuanye], [gongling], [xueli], [wyyz], [wysp], [pth], [yueyu], [jsj], [hukou], [address], [dangan], [love], [award], [experience], [family], [contact], [contact2], [remarks], [addtime], [imgdata]) VALUES (@userid, @Name, @Sex, @Bumen, @hunyin, @ItemNo, @OldName, @Minzu, @zhiwu, @Zhicheng, @Birthday, @zzmm, @jkzk, @jiguan, @weight, @idno, @height, @byyx, @chengfen, @zhuanye, @gongling, @xueli, @wyyz, @wysp, @pth, @yueyu, @jsj, @hukou, @address, @dangan, @love, @award, @experience, @family, @contact, @contact2, @remarks, @addtime, @imgdata)"
    UpdateCommand="UPDATE [oaInformation] SET [ItemNo] = @ItemNo, [OldName] = @OldName, [Sex] = @Sex, [Minzu] = @Minzu, [Bumen] = @Bumen, [zhiwu] = @zhiwu, [Zhicheng] = @Zhicheng, [Birthday] = @Birthday, [zzmm] = @zzmm, [jkzk] = @jkzk, [jiguan] = @jiguan, [weight] = @weight, [idno] = @idno, [height] = @height, [hunyin] = @hunyin, [byyx] = @byyx, [chengfen] = @chengfen, [zhuanye] = @zhuanye, [gongling] = @gongling, [xueli] = @xueli, [wyyz] = @wyyz, [wysp] = @wysp, [pth] = @pth, [yueyu] = @yueyu, [jsj] = @jsj, [hukou] = @hukou, [address] = @address, [dangan] = @dangan, [love] = @love, [award] = @award, [experience] = @experience, [family] = @family, [contact] = @contact, [contact2] = @contact2, [remarks] = @remarks, [updatetime] = @updatetime, [imgdata] = @imgdata WHERE [InfoID] = @InfoID">
    <SelectParameters><asp:QueryStringParameter Name="InfoID" QueryStringField="id" /></SelectParameters>
    <InsertParameters>
      <asp:Parameter Name="Sex" /><asp:Parameter Name="Bumen" /><asp:Parameter Name="hunyin" /><asp:Parameter Name="addtime" />
      <asp:Parameter Name="userid" /><asp:Parameter Name="Name" /><asp:Parameter Name="Birthday" Type="DateTime" />
    </InsertParameters>
    <UpdateParameters><asp:Parameter Name="Birthday" Type="DateTime" /><asp:Parameter Name="updatetime" Type="DateTime" /></UpdateParameters>
  </asp:SqlDataSource>
</form>
</body>
</html>
