/*
 * Shows one driver's profile in FormViewInformation through SqlDataSource1 and lists that driver's
 * point deduction records from oaVehicleDeductionReport1, with paging and deletion of ticked rows.
 * The driver id comes from the query string on the first request and is kept in ViewState for
 * later postbacks. The Get helpers turn stored codes into display text, with a red unrecognized
 * marker for any other code.
 */
using System;
using System.Data;
using System.Collections;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZenviVia.Data;
using ZenviVia.Role;
using System.Data.SqlClient;

namespace ZenviVia.Web.vehiclemanagement
{
    public class ViewVehicleDriverProfile : BasePage
    {
        protected HtmlForm Form1;
        protected FormView FormViewInformation;
        protected GridView _VehicleDeductionReport;
        protected Button DelSelectedItem;
        protected SqlDataSource SqlDataSource1;

        private Hashtable vehicleModel = new Hashtable();
        protected int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            string sql;

            if (!Page.IsPostBack)
            {
                if (Request.QueryString["id"] != null && Request.QueryString["id"] != string.Empty)
                {
                    id = Convert.ToInt32(Request.QueryString["id"]);
                    // Setting this default value before binding makes the FormView select the
                    // profile row with this PKID.
                    SqlDataSource1.SelectParameters["PKID"].DefaultValue = id.ToString();
                }

                sql = "SELECT PKID, VehicleModel FROM oaVehicleProfile1";
                SqlDataReader dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sql);
                while (dr.Read())
                {
                    vehicleModel.Add(dr.GetInt32(0), dr.GetString(1));
                }
                dr.Dispose();
            }

            // The grid's source is set on every request, postbacks included, so the paging handler
            // has data when it calls DataBind. Because id is an int, only a number enters the
            // query.
            sql = "SELECT PKID, Reason, Place, OccurDate, TakePoints, Remarks, DriverID FROM oaVehicleDeductionReport1 WHERE (DriverID = " + id + ")";
            _VehicleDeductionReport.DataSource = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, System.Data.CommandType.Text, sql).Tables[0];
            if (!IsPostBack)
            {
                // Binding only on the first request leaves the posted checkbox states intact for
                // DelSelectedItem_Click.
                _VehicleDeductionReport.DataBind();
            }
        }

        protected void _VehicleDeductionReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // For example, clicking page 3 sets PageIndex to 2, and DataBind then shows that page
            // of the source set in Page_Load.
            _VehicleDeductionReport.PageIndex = e.NewPageIndex;
            _VehicleDeductionReport.DataBind();
        }

        protected string GetGuarantorSex(string guarantorsexid)
        {
            // The code is trimmed here, so " 1" maps to male, but the other helpers compare the
            // raw string.
            switch (guarantorsexid.Trim())
            {
                case "1": return "男";
                case "0": return "女";
            }
            return "<font color='red'>未识别</font>";
        }
        protected string GetAptitudeLevel(string aptitudelevelid)
        {
            switch (aptitudelevelid)
            {
                case "1": return "低级";
                case "2": return "中级";
                case "3": return "高级";
            }
            return "<font color='red'>未识别</font>";
        }
        protected string GetAllowVehicleModel1(string allowvehiclemodel1)
        {
            return allowvehiclemodel1;
        }
        protected string GetAllowVehicleModel(string allowvehiclemodelid)
        {
            // Codes 1 to 15 map in order to the license classes listed. For example, "10" gives D,
            // while "16" or "" gives the red marker.
            switch (allowvehiclemodelid)
            {
                case "1": return "A1";
                case "2": return "A2";
                case "3": return "A3";
                case "4": return "B1";
                case "5": return "B2";
                case "6": return "C1";
                case "7": return "C2";
                case "8": return "C3";
                case "9": return "C4";
                case "10": return "D";
                case "11": return "E";
                case "12": return "F";
                case "13": return "M";
                case "14": return "N";
                case "15": return "P";
                default: return "<font color='red'>未识别</font>";
            }
        }

        protected void DelSelectedItem_Click(object sender, EventArgs e)
        {
            // Each ticked PKID is deleted with its own parameterized statement, outside any
            // transaction, so an error part way through leaves the earlier rows deleted.
            string sql = "DELETE FROM oaVehicleDeductionReport1 WHERE PKID=@PKID";
            string[] Ids = Tools.GetIds("PKID", "CheckIDS", _VehicleDeductionReport);

            foreach (string pkid in Ids)
            {
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, System.Data.CommandType.Text, sql, new SqlParameter("@PKID", pkid));
            }
            // The count reported is the number of ticked rows, and the script reloads the page
            // with the same driver id.
            RunJs("ShowMessage", "alert('扣分记录成功删除" + Ids.Length + "条！');" + "window.location.href='ViewVehicleDriverProfile.aspx?id=" + id + "';");
        }
    }
}
