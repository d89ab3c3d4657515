/*
 * Lists vehicle profiles in the _VehicleInfo grid, formats each vehicle's type, use status and
 * inspection alert for display, and deletes the selected vehicles together with their related
 * records. The query runs on every request so the grid always has a data source, but binding
 * happens only on the first GET or on a page change. Deletion takes its ids from Tools.GetIds and
 * then reloads the page through a script passed to RunJs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Role;


namespace ZenviVia.Web.vehiclemanagement
{
    public partial class ManageVehicleProfile : BasePage
    {
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // OwnUser is OwnUserName when OwnUserID is 0 and otherwise the TrueName of that user
            // id; rows are ordered with the newest PKID first.
            string sql = "SELECT PKID, LicensePlateNumber, VehicleType, VehicleModel, InspectionRecordDate, CASE OwnUserID WHEN 0 THEN OwnUserName ELSE (SELECT TrueName FROM oaUsers WHERE UserID = OwnUserID) END AS OwnUser, SeatNumber, IsInUse FROM oaVehicleProfile1 ORDER BY PKID DESC";

            // Setting the source on postbacks as well lets the paging handler rebind without
            // running its own query.
            _VehicleInfo.DataSource = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, sql).Tables[0];

            if (!IsPostBack)
            {
                _VehicleInfo.DataBind();
            }
        }

        /// <summary>
        /// Maps type codes 1 to 6 to captions; any other value, including an empty one, returns a
        /// red unrecognised marker as HTML.
        /// </summary>
        protected string GetVehicleType(string vehicletypeid)
        {
            string vehicletypecaption = "";
            switch (vehicletypeid)
            {
                case "1":
                    vehicletypecaption = "轿车";
                    break;
                case "2":
                    vehicletypecaption = "小型客车";
                    break;
                case "3":
                    vehicletypecaption = "中型客车";
                    break;
                case "4":
                    vehicletypecaption = "大型客车";
                    break;
                case "5":
                    vehicletypecaption = "承包车辆";
                    break;
                case "6":
                    vehicletypecaption = "报废车辆";
                    break;
                default:
                    vehicletypecaption = "<font color='red'>未识别</font>";
                    break;
            }

            return vehicletypecaption;
        }

        /// <summary>
        /// Maps 0 to not in use and 1 to in use; any other value gets the same red marker as HTML.
        /// </summary>
        protected string GetUseStatus(string isinuse)
        {
            switch (isinuse)
            {
                case "0":
                    return "未使用";
                case "1":
                    return "使用中";
                default:
                    break;
            }

            return "<font color='red'>未识别</font>";
        }

        protected void _VehicleInfo_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            _VehicleInfo.PageIndex = e.NewPageIndex;
            _VehicleInfo.DataBind();
        }
        protected void DelSelectedItem_Click(object sender, EventArgs e)
        {
            string sql;
            string[] strids = Tools.GetIds("PKID", "CheckIDS", _VehicleInfo);

            // Accident rows are found through this vehicle's insurance rows, so they are deleted
            // before those insurance rows; maintenance and insurance rows are removed before the
            // profile row itself.
            foreach (string pkid in strids)
            {
                //删除车辆事故信息
                sql = "DELETE FROM oaVehicleAccidentReport1 " +
                        "WHERE (VehicleInsuranceID IN (SELECT PKID  " +
                        "FROM oaVehicleInsurance1 " +
                        "WHERE (LicensePlateNumberID  = '" + pkid + "')))";

                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql);

                //删除车辆保险信息
                sql = "DELETE FROM oaVehicleInsurance1 " +
                        "WHERE (LicensePlateNumberID = '" + pkid + "')";

                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql);

                //删除车辆保养信息
                sql = "DELETE FROM oaVehicleMaintenance1 " +
                        "WHERE (LicensePlateNumberID = '" + pkid + "')";

                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql);

                //删除车辆信息

                sql = "DELETE FROM oaVehicleProfile1 " +
                        "WHERE (PKID = '" + pkid + "')";

                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql);
            }

            // The count is the number of ids returned, not the number of rows affected, and the
            // script reloads the page so the grid is rebound.
            RunJs("ShowMessage", "alert('车辆资料成功删除" + strids.Length + "条！');window.location.href='ManageVehicleProfile.aspx';");

        }

        /// <summary>
        /// The alert date is seven days before expiry, and TimeSpan.Days counts whole days, so the
        /// icon shows once a full day has passed that date. With expiry on day 20 the alert date is
        /// day 13, and the icon appears from day 14 at the same time of day onward.
        /// </summary>
        protected string GetAlertIfInspectionRecordDateExpire(DateTime expiredate)
        {
            DateTime alertdate = expiredate.AddDays(-7);
            TimeSpan timespan = DateTime.Now - alertdate;
            string alertout = "";

            if (timespan.Days >= 1)
            {
                alertout = "<img alt='车辆年审已到期' src='../Images/alert.gif' />";
            }
            return alertout;
        }
    }
}
