/*
 * Shows one insurance record in a FormView and lists its accident reports in a grid where ticked
 * reports can be deleted. The record id comes from the query string once on first load and is kept
 * in ViewState for postbacks. It feeds both the data source's PKID parameter and the report query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZenviVia.Web.vehiclemanagement
{
    public class ViewVehicleInsurance : ZenviVia.Web.BasePage
    {
        protected HtmlForm Form1;
        protected FormView FormViewInformation;
        protected GridView _VehicleAccidentReport;
        protected Button DelSelectedItem;
        protected SqlDataSource SqlDataSource1;

        /// <summary>
        /// ViewState keeps the id across postbacks. An unset value gives 0, because Convert.ToInt32
        /// of null returns 0.
        /// </summary>
        protected int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                if ((Request.QueryString["id"] != null) && (Request.QueryString["id"] != string.Empty))
                {
                    // A non-numeric id throws here, before any SQL runs.
                    id = Convert.ToInt32(Request.QueryString["id"]);
                    this.SqlDataSource1.SelectParameters["PKID"].DefaultValue = id.ToString();
                }
            }
            //出险记录列表
            string sql = "SELECT PKID, AccidentDate, Reason, Place, IsPunish, DriverID, DriverName, ReporterID, ReporterName, Remarks, VehicleInsuranceID FROM oaVehicleAccidentReport1 WHERE (VehicleInsuranceID = " + id + ")";
            // Loaded on every request so the paging handler's DataBind has data.
            _VehicleAccidentReport.DataSource = ZenviVia.Data.SqlHelper.ExecuteDataset(ZenviVia.Role.SystemConfig.ConnectionString, CommandType.Text, sql).Tables[0];
            if (!IsPostBack)
            {
                _VehicleAccidentReport.DataBind();
            }

        }
        protected void _VehicleAccidentReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            _VehicleAccidentReport.PageIndex = e.NewPageIndex;
            _VehicleAccidentReport.DataBind();
        }

        //处理保险类型
        protected string GetInsuranceType(string insurancetypeid)
        {
            // Returns the stored value unchanged.
            return insurancetypeid;
        }

        //是否过期提醒
        protected string GetIsExpireAlert(string isexpirealert)
        {
            // "1" and "0" map to yes and no. Anything else, null included, falls to the red "not
            // recognised" text.
            switch (isexpirealert)
            { 
                case "1":
                    return "是";
                case "0":
                    return "否";
                default:
                    return "<font color='red'>未识别</font>";
            
            }
        }
        protected void DelSelectedItem_Click(object sender, EventArgs e)
        {
            string sql = "DELETE FROM oaVehicleAccidentReport1 WHERE PKID=";

            string[] ids = ZenviVia.Role.Tools.GetIds("PKID", "CheckIDS", _VehicleAccidentReport);

            foreach (string pkid in ids)
            {
                // One delete runs per ticked id, with the id quoted as a string literal and its
                // quotes doubled.
                ZenviVia.Data.SqlHelper.ExecuteNonQuery(ZenviVia.Role.SystemConfig.ConnectionString, CommandType.Text, sql + "'" + pkid.Replace("'", "''") + "'");
            }
            // The reload reuses id from ViewState, so the page returns to the same insurance
            // record.
            RunJs("ShowMessage", "alert('出险记录成功删除"+ids.Length + "条！');window.location.href='ViewVehicleInsurance.aspx?id=" + id + "';");
        }
    }
}
