/*
 * Read-only view of one accident report. On first load, the id query value feeds the PKID
 * parameter of the SqlDataSource1 behind the FormView. GetIsPunish turns the punishment flag into
 * a display word.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Role;
using ZenviVia.Data;

namespace ZenviVia.Web.vehiclemanagement.accidentreport
{
    public class ViewVehicleAccidentReport : BasePage
    {
        protected HtmlForm Form1;
        protected FormView FormViewInformation;
        protected SqlDataSource SqlDataSource1;
        /// <summary>
        /// Both are kept in view state across postbacks; a missing entry converts to 0.
        /// </summary>
        protected int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }
        protected int vehicleinsuranceid { get { return Convert.ToInt32(ViewState["vehicleinsuranceid"]); } set { ViewState["vehicleinsuranceid"] = value; } }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                if (Request.QueryString["id"] != null && Request.QueryString["id"] != String.Empty)
                {
                    id = Convert.ToInt32(Request.QueryString["id"]);
                    // A missing vehicleinsuranceid converts to 0, and a non-numeric one throws a
                    // FormatException.
                    vehicleinsuranceid = Convert.ToInt32(Request.QueryString["vehicleinsuranceid"]);
                    SqlDataSource1.SelectParameters["PKID"].DefaultValue = id.ToString();
                }
            }
        }
        protected string GetIsPunish(string ispunishid)
        {
            string ispunishname = "";
            // Only '1' maps to the yes word; every other value, null included, gives the no word.
            switch (ispunishid)
            {
                case "1":
                    ispunishname = "是";
                    break;
                default:
                    ispunishname = "否";
                    break;
            }
            return ispunishname;
        }
    }
}
