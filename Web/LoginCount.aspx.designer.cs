namespace ZenviVia.Web
{
    public partial class LoginCount
    {
        protected global::System.Web.UI.WebControls.DropDownList DdlYear;
        protected global::System.Web.UI.WebControls.DropDownList DdlMonth;
        protected global::System.Web.UI.WebControls.DropDownList DdlCompy;
        protected global::System.Web.UI.WebControls.DropDownList DdlDept;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList3;
        protected global::System.Web.UI.HtmlControls.HtmlTable Table1;
    }
}
