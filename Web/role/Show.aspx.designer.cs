namespace ZenviVia.Web.role
{
    public partial class Show
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblSubject;
        protected global::System.Web.UI.WebControls.Label lblSender;
        protected global::System.Web.UI.WebControls.Label lblSendTime;
        protected global::System.Web.UI.WebControls.Label lblClass;
        protected global::System.Web.UI.WebControls.Label lblAddon;
        protected global::System.Web.UI.WebControls.Label lblContent;
        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder2;
        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
    }
}
