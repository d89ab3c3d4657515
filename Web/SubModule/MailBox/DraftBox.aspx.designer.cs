namespace ZenviVia.Web.SubModule.MailBox
{
    public partial class DraftBox
    {
        protected UserAllow UserAllow1;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.GridView GridViewDraft;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
