namespace ZenviVia.Web.vehiclemanagement
{
    public partial class ViewVehicleProfile
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.FormView FormViewInformation;
        protected System.Web.UI.WebControls.GridView _VehicleInsurance;
        protected System.Web.UI.WebControls.FormView FormView1;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
