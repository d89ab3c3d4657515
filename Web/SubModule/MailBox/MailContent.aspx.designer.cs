namespace ZenviVia.Web.SubModule.MailBox
{
    public partial class MailContent
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    }
}
