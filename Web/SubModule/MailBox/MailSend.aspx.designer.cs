namespace ZenviVia.Web.SubModule.MailBox
{
    public partial class MailSend
    {
        protected UserAllow UserAllow1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label MailFrom;
        protected global::System.Web.UI.WebControls.Button SendDo;
        protected global::System.Web.UI.WebControls.Button SendSave;
        protected global::System.Web.UI.WebControls.Button SendCanncel;
        protected global::System.Web.UI.WebControls.Label LabelStats;
        protected global::System.Web.UI.WebControls.TextBox MailTo;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator Valid1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator MailTo2;
        protected global::System.Web.UI.WebControls.TextBox MailCC;
        protected global::System.Web.UI.WebControls.TextBox MailSubject;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator MailSubjectRequired;
        protected global::System.Web.UI.WebControls.FileUpload AttFile;
        protected global::System.Web.UI.WebControls.TextBox MailBody;
    }
}
