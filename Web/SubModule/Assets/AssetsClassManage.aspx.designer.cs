public partial class SubModule_Assets_AssetsClassManage
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox NewCustomerType;
    protected global::System.Web.UI.WebControls.Button AddAssetsClass;
    protected global::System.Web.UI.WebControls.Label ShowResult;
}
