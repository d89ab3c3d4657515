public partial class SubModule_Assets_ModifyAssetsInfo
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox AssetNum;
    protected global::System.Web.UI.WebControls.TextBox AssetName;
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::System.Web.UI.WebControls.TextBox Remarks;
    protected global::System.Web.UI.WebControls.TextBox AssetID;
    protected global::System.Web.UI.WebControls.Button SaveAssetsInfo;
    protected global::System.Web.UI.WebControls.Label ShowError;
}
