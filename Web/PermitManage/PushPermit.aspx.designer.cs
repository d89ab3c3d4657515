namespace ZenviVia.Web.PermitManage
{
    public partial class PushPermit
    {
        protected UserAllow UserAllow1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList3;
        protected global::AjaxControlToolkit.CascadingDropDown CascadingDropDown1;
        protected global::AjaxControlToolkit.CascadingDropDown CascadingDropDown2;
        protected global::AjaxControlToolkit.CascadingDropDown CascadingDropDown3;
        protected global::System.Web.UI.WebControls.ListBox ListBox2;
        protected global::System.Web.UI.WebControls.TextBox Date1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox Date2;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
