public partial class SubModule_Customers_ModifyInfo
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox CustomerName;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.DropDownList CustomerType;
    protected global::System.Web.UI.WebControls.TextBox CustomerKeyword;
    protected global::System.Web.UI.WebControls.DropDownList CustomerIndustory;
    protected global::System.Web.UI.WebControls.DropDownList CustomerState;
    protected global::System.Web.UI.WebControls.DropDownList CustomerSource;
    protected global::System.Web.UI.WebControls.TextBox CustomerRevenue;
    protected global::System.Web.UI.WebControls.TextBox CustomerStaffNum;
    protected global::System.Web.UI.WebControls.TextBox CustomerTel;
    protected global::System.Web.UI.WebControls.TextBox CustomerFax;
    protected global::System.Web.UI.WebControls.TextBox CustomerEmail;
    protected global::System.Web.UI.WebControls.TextBox CustomerHomepage;
    protected global::System.Web.UI.WebControls.TextBox CustomerAddress;
    protected global::System.Web.UI.WebControls.TextBox Remarks;
    protected global::System.Web.UI.WebControls.TextBox cid;
    protected global::System.Web.UI.WebControls.Button SaveInfo;
    protected global::System.Web.UI.WebControls.Label ShowError;
}
