namespace ZenviVia.Web.vehiclemanagement
{
    public partial class ManageVehicleProfile
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.GridView _VehicleInfo;
        protected global::System.Web.UI.WebControls.Button DelSelectedItem;
    }
}
