public partial class SubModule_Vehicles_AddDriverInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtUserName;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtUserID;
    protected System.Web.UI.WebControls.TextBox txtWorkNum;
    protected System.Web.UI.WebControls.DropDownList sltSex;
    protected System.Web.UI.WebControls.TextBox txtIDNum;
    protected System.Web.UI.WebControls.DropDownList sltAcademic;
    protected System.Web.UI.WebControls.TextBox txtBirthDate;
    protected System.Web.UI.WebControls.TextBox txtNativePlace;
    protected System.Web.UI.WebControls.TextBox txtTelNumber;
    protected System.Web.UI.WebControls.TextBox txtCellPhoneNum;
    protected System.Web.UI.WebControls.TextBox txtGetLicensesNum;
    protected System.Web.UI.WebControls.TextBox txtWorkDate;
    protected System.Web.UI.WebControls.TextBox txtLicensesNum;
    protected System.Web.UI.WebControls.DropDownList sltStaffStatus;
    protected System.Web.UI.WebControls.TextBox txtMotorCycleType;
    protected System.Web.UI.WebControls.DropDownList sltDriveTimes;
    protected System.Web.UI.WebControls.TextBox txtAddress;
    protected System.Web.UI.WebControls.TextBox txtRemarks;
    protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
}
