/*
 * Paged list of vehicle insurance policies with multi-row delete and an expiry warning icon. The
 * grid's source is reloaded from oaVehicleInsurance1 on every request and bound on first load and
 * on each page change. The two helper methods return display values for the grid's rows.
 */
using System;

namespace ZenviVia.Web.vehiclemanagement
{
    public class ManageVehicleInsurance : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.GridView _VehicleInsurance;
        protected System.Web.UI.WebControls.Button DelSelectedItem;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A PolicyHolder of 0 uses the typed PolicyHolderName; any other value is treated as a
            // user id and resolved to that user's TrueName.
            string sql = "SELECT LicensePlateNumber, PolicyNumber, InsuranceType1, PKID, InsuranceCompany, IsExpireAlert, PolicyHolder, CASE PolicyHolder WHEN 0 THEN PolicyHolderName ELSE (SELECT TrueName FROM oaUsers WHERE UserID = PolicyHolder) END AS PolicyHolderName, InsuranceDate, ExpireDate FROM oaVehicleInsurance1 ORDER BY PKID DESC";
            _VehicleInsurance.DataSource = Data.SqlHelper.ExecuteDataset(Role.SystemConfig.ConnectionString, System.Data.CommandType.Text,sql).Tables[0];
            if (!IsPostBack)
            {
                _VehicleInsurance.DataBind();                    
            }
        }

        protected void _VehicleInsurance_PageIndexChanging(object sender,System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            _VehicleInsurance.PageIndex = e.NewPageIndex;
            _VehicleInsurance.DataBind();            
        }

        protected void DelSelectedItem_Click(object sender, EventArgs e)
        {
            string sql = "DELETE FROM oaVehicleInsurance1 WHERE PKID=";
            // Ids come from the rows picked through the CheckIDS control. Each one is deleted in
            // its own statement, and the alert reports ids.Length, the number of ids collected.
            string[] ids = Role.Tools.GetIds("PKID", "CheckIDS", _VehicleInsurance);
            foreach (string id in ids)
            {
                Data.SqlHelper.ExecuteNonQuery(Role.SystemConfig.ConnectionString, System.Data.CommandType.Text, sql + "'" + id + "'");
            }
            // BasePage.RunJs registers the alert and redirect under the ShowMessage key.
            RunJs("ShowMessage","alert('投保资料成功删除"+ids.Length+"条！');window.location.href='ManageVehicleInsurance.aspx';");
        }

        protected string GetAlertIfInsuranceExpire(string isexpirealert, DateTime expiredate)
        {
            // TimeSpan.Days truncates, so the icon appears from six days before expiry onward and
            // stays after expiry. For example, expiry on day 10 gives an alertdate of day 3, and
            // on day 4 the span reaches 1 day.
            DateTime alertdate = expiredate.AddDays(-7);
            if (isexpirealert == "1")
            {
                TimeSpan ts = DateTime.Now - alertdate;
                if (ts.Days >= 1)
                {
                    return "<img alt='投保已到期' src='../Images/alert.gif' />";
                }
            }
            return "";
        }

        protected string GetInsuranceType(string insurancetypeid)
        {
            // Returns the id unchanged.
            return insurancetypeid;
        }
    }
}
