/*
 * Shows one maintenance record in a FormView. On first load, the id query value is stored in
 * ViewState and set as SqlDataSource1's PKID parameter. GetRepairType turns repair type codes into
 * labels for display.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZenviVia.Web.vehiclemanagement
{
    public class ViewVehicleMaintenance : ZenviVia.Web.BasePage
    {
        protected HtmlForm Form1;
        protected FormView FormViewInformation;
        protected SqlDataSource SqlDataSource1;

        /// <summary>
        /// Kept in ViewState across postbacks. It gives 0 when the query had no id.
        /// </summary>
        protected int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if ((Request.QueryString["id"] != null) && (Request.QueryString["id"] != String.Empty))
                {
                    id = Convert.ToInt32(Request.QueryString["id"]);
                    this.SqlDataSource1.SelectParameters["PKID"].DefaultValue = id.ToString();
                }
            }
        }
        protected string GetRepairType(string repairtypeid)
        {
            // Only "1" and "2" have labels. Any other value, null included, shows red "not
            // recognised" text.
            switch (repairtypeid)
            { 
                case "1":
                    return "大修";
                case "2":
                    return "整修";
                default:
                    return "<font color='red'>未识别</font>";
            }
        }
    }
}
