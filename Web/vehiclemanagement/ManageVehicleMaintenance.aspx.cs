/*
 * Lists vehicle maintenance records newest first in the _VehicleMaintenance grid and deletes the
 * ones the user selects. Page_Load reads every record into the grid's DataSource on each request.
 * It binds only on first load, and the page-change handler binds again itself. The delete handler
 * removes each selected record, then shows a count and reloads the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Role;
using ZenviVia.Data;

namespace ZenviVia.Web.vehiclemanagement
{
    public partial class ManageVehicleMaintenance : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //sql语句    查询表中所有字段   
            string msSqlString = "SELECT PKID, LicensePlateNumber, RepairType, RepairPart, ReplacedPart, RepairDate FROM oaVehicleMaintenance1 ORDER BY PKID DESC";

            // Setting DataSource on every request, postbacks included, lets PageIndexChanging call
            // DataBind without assigning the data again.
            _VehicleMaintenance.DataSource = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, msSqlString).Tables[0];
            if (!IsPostBack)
            {
                _VehicleMaintenance.DataBind();
            }
        }

        /// <summary>
        /// Maps RepairType codes "1" and "2" to their names. Any other value shows a red marker
        /// text instead.
        /// </summary>
        protected string GetRepairType(string repairtypeid)
        {
            switch (repairtypeid)
            {
                case "1":  //大修
                    return "大修";
                case "2"://整修
                    return "整修";
                default:
                    return "<font color='red'>未识别</font>";
            }
        }

        protected void _VehicleMaintenance_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            _VehicleMaintenance.PageIndex = e.NewPageIndex;
            _VehicleMaintenance.DataBind();
        }

       //删除
        protected void DelSelectedItem_Click(object sender, EventArgs e)
        {
            string msSqlString = "DELETE FROM oaVehicleMaintenance1 WHERE PKID=@PKID";//sql语法

            // Runs one parameterized DELETE for each id that Tools.GetIds returns. The alert
            // reports ids.Length, so it counts every id tried.
            string[] ids = Tools.GetIds("PKID", "CheckIDS", _VehicleMaintenance);
            foreach (string PKID in ids)
            {
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, msSqlString, new SqlParameter("@PKID", PKID));
            }
            RunJs("ShowMessage", "alert('维修资料成功删除" + ids.Length + "条！');window.location.href='ManageVehicleMaintenance.aspx';");
        }
    }
}
