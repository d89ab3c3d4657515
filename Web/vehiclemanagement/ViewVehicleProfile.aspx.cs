/*
 * Shows one vehicle's profile with its insurance entries and lets the user delete selected
 * entries. On the first visit, the query values id and pn are kept in ViewState. The id feeds the
 * PKID parameter of SqlDataSource1, and pn is the plate number used to select insurance rows. The
 * insurance grid gets a fresh data set on every request but is bound only on first load or when
 * paging. The lookup methods turn stored codes into display text for the markup.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Vehicle;
using ZenviVia.Role;
using ZenviVia.Data;

namespace ZenviVia.Web.vehiclemanagement
{
    public partial class ViewVehicleProfile : BasePage
    {
        /// <summary>
        /// Vehicle key kept in ViewState so the delete redirect can rebuild the page address; it
        /// reads 0 if absent.
        /// </summary>
        protected int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }
        /// <summary>
        /// Plate number from the query, kept in ViewState; it is null when no pn was given.
        /// </summary>
        protected string pn { get { return (string)ViewState["pn"]; } set { ViewState["pn"] = value; } }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack && Request.QueryString["id"] != null && Request.QueryString["id"] != String.Empty)
            {
                id = Convert.ToInt32(Request.QueryString["id"]);
                pn = Request.QueryString["pn"];
                // Only the default value of the PKID parameter is set here; the data source itself
                // runs the select with it.
                SqlDataSource1.SelectParameters["PKID"].DefaultValue = id.ToString();
            }

            string sql = "SELECT LicensePlateNumber, InsuranceType1, InsuredAmount, ExpireDate, InsuranceCompany, ServicePhone, PKID, PolicyNumber FROM oaVehicleInsurance1 WHERE (LicensePlateNumber = @LicensePlateNumber)";

            // Assigned on every request, postbacks included, because a GridView does not keep its
            // DataSource between requests and the paging handler rebinds from it. A null pn is
            // sent as an empty string.
            this._VehicleInsurance.DataSource = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, sql, new SqlParameter("@LicensePlateNumber", pn ?? string.Empty)).Tables[0];
            if (!IsPostBack)
            {
                this._VehicleInsurance.DataBind();
            }
        }

        /// <summary>
        /// 根据车辆类型编号，返回编号表示的含义
        /// </summary>
        protected string GetVehicleType(string vehicletypeid)
        {
            // Codes are compared as exact strings, so "01" or null fall to the default. Unknown
            // codes return red HTML markup, so the result must be rendered unencoded.
            switch (vehicletypeid)
            {
                case "1":
                    return "轿车";

                case "2":
                    return "小型客车";

                case "3":
                    return "中型客车";

                case "4":
                    return "大型客车";

                case "5":
                    return "承包车辆";

                case "6":
                    return "报废车辆";

                default:
                    return "<font color='red'>未识别</font>";
            }
        }
        /// <summary>
        /// 车辆用途
        /// </summary>
        protected string GetUserNature(string usernatureid)
        {
            switch (usernatureid)
            {
                case "1":
                    return "营运";

                case "2":
                    return "非营运";

            }
            // Reached for every code other than "1" and "2".
            return "<font color='red'>未识别</font>";
        }
        /// <summary>
        /// 车辆保险类型
        /// </summary>
        protected string GetInsuranceType(string insurancetypeid)
        {
            // Valid codes are "1" to "11". For example, "12" returns the red unrecognised marker.
            switch (insurancetypeid)
            {
                case "1":
                    return "车辆损失险";

                case "2":
                    return "第三者责任险";
                case "3":
                    return "盗抢险";
                case "4":
                    return "车上座位责任险";
                case "5":
                    return "玻璃单独碎险";
                case "6":
                    return "自燃险";
                case "7":
                    return "划痕险";
                case "8":
                    return "不计免赔率";
                case "9":
                    return "不计免赔额";
                case "10":
                    return "强制险";
                case "11":
                    return "相关附加险";
                default:
                    return "<font color='red'>未识别</font>";
            }
        }      
        #region 车辆保险明细
        protected void _VehicleInsurance_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds using the data set assigned in this request's Page_Load.
            this._VehicleInsurance.PageIndex = e.NewPageIndex;
            this._VehicleInsurance.DataBind();
        }
        //删除选中的投保信息
        protected void DelSelectedItem_Click(object sender, EventArgs e)
        {
            string sql = "DELETE FROM oaVehicleInsurance1 WHERE PKID=@PKID";
            // Tools.GetIds is given the key field name, the checkbox name and the grid. Each
            // returned value is deleted with its own parameterised statement.
            string[] ids = Tools.GetIds("PKID", "CheckIDS", this._VehicleInsurance);

            foreach (string pkid in ids)
            {
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql, new SqlParameter("@PKID", pkid ?? string.Empty));
            }
            // The count reported is the number of ids sent, not the rows affected. The page then
            // reloads with id and the URL-encoded plate number, so the grid shows current data.
            RunJs("ShowMessage", "alert('投保信息成功删除" + ids.Length + "条！');window.location.href='ViewVehicleProfile.aspx?id=" + id + "&pn=" + Server.UrlEncode(pn) + "';");
        }
        #endregion
    }
}
