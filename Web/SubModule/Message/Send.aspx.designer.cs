namespace ZenviVia.Web.SubModule.Message
{
    public partial class Send
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel SendMsgPanel;
        protected global::System.Web.UI.WebControls.DropDownList DdlCompy;
        protected global::System.Web.UI.WebControls.DropDownList DdlDept;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList3;
        protected global::AjaxControlToolkit.CascadingDropDown CascadingDropDown1;
        protected global::AjaxControlToolkit.CascadingDropDown CascadingDropDown2;
        protected global::AjaxControlToolkit.CascadingDropDown CascadingDropDown3;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton Button2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden ToIDS;
        protected global::System.Web.UI.HtmlControls.HtmlInputText ToIDSValue;
        protected global::System.Web.UI.WebControls.TextBox Topic;
        protected global::System.Web.UI.WebControls.TextBox Contxt;
        protected global::System.Web.UI.WebControls.Button SendMsgButton;
    }
}
