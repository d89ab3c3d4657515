namespace ZenviVia.Web.SubModule.Message
{
    public partial class sms_view
    {
        protected global::System.Web.UI.WebControls.Label lblSubject;
        protected global::System.Web.UI.WebControls.Label lblReceiveUser;
        protected global::System.Web.UI.WebControls.Label lblReceiverDepartment;
        protected global::System.Web.UI.WebControls.Label lblSentDate;
        protected global::System.Web.UI.WebControls.Label lblContent;
    }
}
