namespace ZenviVia.Web.business
{
    public partial class man
    {
        protected global::System.Web.UI.WebControls.DropDownList DdlYear;
        protected global::System.Web.UI.WebControls.DropDownList DdlMonth;
        protected global::System.Web.UI.WebControls.DropDownList DdlDay;
        protected global::System.Web.UI.WebControls.TextBox subject;
        protected global::System.Web.UI.WebControls.GridView grvBusinesses;
    }
}
