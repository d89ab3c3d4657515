/*
 * Paged grid of all vehicles with bulk delete. The list binds on first load and again on each page
 * change. Delete collects the checked PKIDs, deletes them, and reports through master page script
 * either the number deleted or a failure, then reloads the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Vehicle;
using ZenviVia.Role;

namespace ZenviVia.Web.vehicle
{
    public partial class ManVehicleInfo : System.Web.UI.Page
    {
        protected GridView grvVehicleInfo;
        private Vehicles vhc = new Vehicles();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                grvVehicleInfo.DataSource = vhc.GetVehicles();
                grvVehicleInfo.DataBind();
            }
        }

        protected void grvVehicleInfo_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            grvVehicleInfo.PageIndex = e.NewPageIndex;
            // The data is fetched again after the page index is set, so the grid shows the new
            // page.
            grvVehicleInfo.DataSource = vhc.GetVehicles();
            grvVehicleInfo.DataBind();
        }
        protected void DelSelectedItem_Click(object sender, EventArgs e)
        {
            int SucceedNum;
            // Ids come from the checkboxes named CheckDocs, keyed by PKID. SucceedNum returns the
            // number of rows deleted, which is shown in the alert.
            if (vhc.DelVehicleByVhcIDS(Tools.GetIds("PKID", "CheckDocs", grvVehicleInfo), out SucceedNum))
            {
                ((ZenviViaWeb)this.Master).RunJs("alert('成功删除" + SucceedNum + "条信息');document.location.href='ManVehicleInfo.aspx';");
            }
            else
            {
                ((ZenviViaWeb)this.Master).RunJs("alert('删除操作失败');document.location.href='ManVehicleInfo.aspx';");
            }
        }
    }
}
