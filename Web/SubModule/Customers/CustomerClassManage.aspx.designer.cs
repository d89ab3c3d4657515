public partial class SubModule_Customers_CustomerClassManage
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox CustomerName;
    protected global::System.Web.UI.WebControls.Label ShowError;
    protected global::System.Web.UI.WebControls.Button SaveInfo;
}
