namespace ZenviVia.Web.reports
{
    public partial class read
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label subject;
        protected global::System.Web.UI.WebControls.Label author;
        protected global::System.Web.UI.WebControls.Label sendtime;
        protected global::System.Web.UI.WebControls.Label lblAddon;
        protected global::System.Web.UI.WebControls.Label content;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.TextBox txtContent;
        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
    }
}
