namespace ZenviVia.Web.PermitManage
{
    public partial class Online
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
