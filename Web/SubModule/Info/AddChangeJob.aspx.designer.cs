namespace ZenviVia.Web.SubModule.Info
{
    public partial class AddChangeJob
    {
        protected UserAllow UserAllow1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label username;
        protected global::System.Web.UI.WebControls.FormView FormViewInformation;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
