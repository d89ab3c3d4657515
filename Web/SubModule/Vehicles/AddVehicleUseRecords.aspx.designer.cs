public partial class SubModule_Vehicles_AddVehicleUseRecords
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtVehicleLicenses;
    protected System.Web.UI.WebControls.DropDownList sltDriveType;
    protected System.Web.UI.WebControls.TextBox txtDriverName;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtDriverID;
    protected System.Web.UI.WebControls.TextBox txtDriver2Name;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtDriverID2;
    protected System.Web.UI.WebControls.TextBox txtUserName;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtUserID;
    protected System.Web.UI.WebControls.TextBox txtUserName2nd;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtUserID2nd;
    protected System.Web.UI.WebControls.TextBox txtReason;
    protected System.Web.UI.WebControls.TextBox txtDestination;
    protected System.Web.UI.WebControls.TextBox txtBeginDate;
    protected System.Web.UI.WebControls.TextBox txtEndDate;
    protected System.Web.UI.WebControls.TextBox txtKMNumber;
    protected System.Web.UI.WebControls.TextBox txtExpenseCosts;
    protected System.Web.UI.WebControls.TextBox txtRemarks;
    protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
}
