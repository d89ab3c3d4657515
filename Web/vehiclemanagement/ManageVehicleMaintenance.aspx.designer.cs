namespace ZenviVia.Web.vehiclemanagement
{
    public partial class ManageVehicleMaintenance
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.GridView _VehicleMaintenance;
        protected global::System.Web.UI.WebControls.Button DelSelectedItem;
    }
}
