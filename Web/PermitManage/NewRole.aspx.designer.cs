namespace ZenviVia.Web.PermitManage
{
    public partial class NewRole
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserAllow UserAllow1;
        protected global::System.Web.UI.WebControls.DropDownList DListType;
        protected global::System.Web.UI.WebControls.TextBox TextRoleName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox TextDesc;
        protected global::System.Web.UI.WebControls.Button ButtonCreate;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ListRole;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.GridView GridViewUser;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
        protected global::System.Web.UI.WebControls.Button ButtonRoleOK;
    }
}
