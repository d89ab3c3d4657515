namespace ZenviVia.Web.SubModule.Message
{
    public partial class History
    {
        protected global::System.Web.UI.WebControls.GridView GridViewHis;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Button Button5;
    }
}
