namespace ZenviVia.Web.document
{
    public partial class receive_docs
    {
        protected global::System.Web.UI.WebControls.DropDownList DdlYear;
        protected global::System.Web.UI.WebControls.DropDownList DdlMonth;
        protected global::System.Web.UI.WebControls.TextBox txtSltTitle;
        protected global::System.Web.UI.WebControls.Repeater receiveDocuments;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    }
}
