public partial class SubModule_Vehicles_AddInsuranceRecords
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtVehicleLicenses;
    protected System.Web.UI.WebControls.DropDownList sltInsuranceType;
    protected System.Web.UI.WebControls.TextBox txtInsuranceCompany;
    protected System.Web.UI.WebControls.TextBox txtPolicyNumber;
    protected System.Web.UI.WebControls.TextBox txtBeginDate;
    protected System.Web.UI.WebControls.TextBox txtExpireDate;
    protected System.Web.UI.WebControls.TextBox txtInsureMoney;
    protected System.Web.UI.WebControls.TextBox txtPolicyHolder;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtPolicyHolderID;
    protected System.Web.UI.WebControls.RadioButtonList rblExpireRemind;
    protected System.Web.UI.WebControls.TextBox txtRemarks;
    protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
}
