namespace ZenviVia.Web.vehiclemanagement.deductionreport
{
    public partial class AddDeductionReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox _Reason;
        protected global::System.Web.UI.WebControls.TextBox _Place;
        protected global::System.Web.UI.WebControls.TextBox _OccurDate;
        protected global::System.Web.UI.WebControls.TextBox _TakePoints;
        protected global::System.Web.UI.WebControls.TextBox _Remarks;
        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
    }
}
