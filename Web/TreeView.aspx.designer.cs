namespace ZenviVia.Web
{
    public partial class TreeView
    {
        protected global::System.Web.UI.WebControls.TreeView TreeView1;
    }
}
