namespace ZenviVia.Web
{
    public partial class TreeViewTest
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
