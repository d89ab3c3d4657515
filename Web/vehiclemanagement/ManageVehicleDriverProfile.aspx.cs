/*
 * Lists the drivers in oaVehicleDriver1 with the newest PKID first, deletes ticked drivers
 * together with their deduction reports, and flags those whose survey date is close or past. The
 * grid source is loaded on every request so paging can rebind, but it is bound only on first load
 * or on a page change.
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
    public class ManageVehicleDriverProfile : ZenviVia.Web.BasePage
    {
        protected HtmlForm form1;
        protected GridView _VehicleDriverInfo;
        protected Button DelSelectedItem;

        protected void Page_Load(object sender, EventArgs e)
        {
           
            //驾驶员列表
            string sql = "SELECT PKID, BirthDate, CASE DriverID WHEN 0 THEN Name ELSE (SELECT TrueName FROM oaUsers WHERE UserID = DriverID) END AS DriverName, LicenseID, AllowVehicleModel, AllowVehicleModel1, ContactPhone, MobilePhone, SurveyDate FROM oaVehicleDriver1 ORDER BY PKID DESC";
            _VehicleDriverInfo.DataSource = ZenviVia.Data.SqlHelper.ExecuteDataset(ZenviVia.Role.SystemConfig.ConnectionString, CommandType.Text, sql).Tables[0];
            if (!IsPostBack)
            {
                _VehicleDriverInfo.DataBind();
            }
        }
        protected void DelSelectedItem_Click(object sender, EventArgs e)
        {
            string deductionSql = "DELETE FROM oaVehicleDeductionReport1 WHERE DriverID= ";
            
            string driverSql = "DELETE FROM oaVehicleDriver1 WHERE PKID=";

            string[] ids = ZenviVia.Role.Tools.GetIds("PKID", "CheckIDS", _VehicleDriverInfo);

            // Each id gets two separate deletes, deduction reports first and then the driver row.
            // The id is quoted as a string literal with its quotes doubled.
            foreach (string id in ids)
            {
                string safeId = id.Replace("'", "''");
                ZenviVia.Data.SqlHelper.ExecuteNonQuery(ZenviVia.Role.SystemConfig.ConnectionString, CommandType.Text, deductionSql + "'" + safeId + "'");
                ZenviVia.Data.SqlHelper.ExecuteNonQuery(ZenviVia.Role.SystemConfig.ConnectionString, CommandType.Text, driverSql + "'" + safeId + "'");
            }
            // The reported count is ids.Length, the number of ticked rows.
            RunJs("ShowMessage", "alert('驾驶员资料成功删除" + ids.Length + "条！');window.location.href='ManageVehicleDriverProfile.aspx';");
        }
        protected void _VehicleDriverInfo_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            _VehicleDriverInfo.PageIndex = e.NewPageIndex;
            _VehicleDriverInfo.DataBind();
        }

        //获取准驾车型
        protected string GetAllowVehicleModel1(string allowvehiclemodel1)
        {
            // Returns the stored value unchanged.
            return allowvehiclemodel1;
        }

        /// <summary>
        /// The icon appears once now is at least one whole day past the point 7 days before the
        /// survey date. For survey day D, D-7 plus 12 hours gives Days 0 and no icon. From D-6
        /// onward, including every day after D, the icon shows.
        /// </summary>
        protected string GetAlertIfSurveyDateExpire(DateTime surveydate)
        {
            DateTime alertdate = surveydate.AddDays(-7);

            TimeSpan ts = DateTime.Now - alertdate;

            string str = "";
            if (ts.Days >= 1)
            {
                str = "<img alt='审验日期已到期' src='../Images/alert.gif' />";
            }
            return str;
        }
    }
}
