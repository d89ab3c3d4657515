namespace ZenviVia.Web
{
    public partial class UserSetting
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::AjaxControlToolkit.TabContainer TabContainer1;
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        protected global::System.Web.UI.WebControls.FormView FormView1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
        protected global::AjaxControlToolkit.TabPanel TabPanel5;
        protected global::System.Web.UI.WebControls.DropDownList asdf;
        protected global::System.Web.UI.WebControls.Button AlertSwitch;
        protected global::AjaxControlToolkit.TabPanel TabPanel3;
        protected global::System.Web.UI.WebControls.ChangePassword ChangePassword1;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::AjaxControlToolkit.TabPanel TabPanel2;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource2;
        protected global::System.Web.UI.WebControls.Button BtnSwitch;
    }
}
