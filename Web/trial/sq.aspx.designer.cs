namespace ZenviVia.Web.trial
{
    public partial class sq
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText company;
        protected global::System.Web.UI.HtmlControls.HtmlInputText name;
        protected global::System.Web.UI.HtmlControls.HtmlSelect station;
        protected global::System.Web.UI.HtmlControls.HtmlInputText email;
        protected global::System.Web.UI.HtmlControls.HtmlInputText phone;
        protected global::System.Web.UI.HtmlControls.HtmlInputText web;
        protected global::System.Web.UI.HtmlControls.HtmlSelect gsatt;
        protected global::System.Web.UI.HtmlControls.HtmlSelect gsgm;
        protected global::System.Web.UI.HtmlControls.HtmlSelect year;
        protected global::System.Web.UI.HtmlControls.HtmlInputText xmys;
        protected global::System.Web.UI.HtmlControls.HtmlSelect province;
        protected global::System.Web.UI.HtmlControls.HtmlInputText address;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea summary;
        protected global::System.Web.UI.HtmlControls.HtmlSelect visitfrom;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea note;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
