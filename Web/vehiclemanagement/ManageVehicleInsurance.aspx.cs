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
            string mysql = "SELECT LicensePlateNumber, PolicyNumber, InsuranceType1, PKID, InsuranceCompany, IsExpireAlert, PolicyHolder, CASE PolicyHolder WHEN 0 THEN PolicyHolderName ELSE (SELECT TrueName FROM oaUsers WHERE UserID = PolicyHolder) END AS PolicyHolderName, InsuranceDate, ExpireDate FROM oaVehicleInsurance1 ORDER BY PKID DESC";
            try
            {
                _VehicleInsurance.DataSource = Data.SqlHelper.ExecuteDataset(Role.SystemConfig.ConnectionString, System.Data.CommandType.Text,mysql).Tables[0];
                if (!IsPostBack)
                {
                    _VehicleInsurance.DataBind();                    
                }
            }
            catch
            {
                throw;
            }
        }

        protected void _VehicleInsurance_PageIndexChanging(object sender,System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            _VehicleInsurance.PageIndex = e.NewPageIndex;
            _VehicleInsurance.DataBind();            
        }

        protected void DelSelectedItem_Click(object sender, EventArgs e)
        {
            string mysql = "DELETE FROM oaVehicleInsurance1 WHERE PKID=";
            string[] ids = Role.Tools.GetIds("PKID", "CheckIDS", _VehicleInsurance);
            try
            {
                foreach (string id in ids)
                {
                    Data.SqlHelper.ExecuteNonQuery(Role.SystemConfig.ConnectionString, System.Data.CommandType.Text, mysql + "'" + id + "'");
                }
                RunJs("ShowMessage","alert('投保资料成功删除"+ids.Length.ToString()+"条！');window.location.href='ManageVehicleInsurance.aspx';");
            }
            catch
            {
                throw;
            }
        }

        protected string GetAlertIfInsuranceExpire(string isexpirealert, DateTime expiredate)
        {
            DateTime _expiredate = expiredate.AddDays(-7);
            TimeSpan ts = new TimeSpan();
            string imgurl = "";
            if (isexpirealert == "1")
            {
                ts = DateTime.Now - _expiredate;
                if (ts.Days >= 1)
                {
                    imgurl = "<img alt='投保已到期' src='../Images/alert.gif' />";
                    return imgurl;
                }
            }
            return imgurl;
        }

        protected string GetInsuranceType(string insurancetypeid)
        {
            string insurancetypename = insurancetypeid;
            return insurancetypename;
        }
    }
}
