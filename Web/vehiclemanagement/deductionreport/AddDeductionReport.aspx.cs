/*
 * Adds or edits one deduction record in oaVehicleDeductionReport1 for a driver profile. Page_Load
 * keeps the id and vehicledriverprofileid query values in ViewState and adds a save or modify
 * button depending on action=modi. On first load with an id, it fills the text boxes from the
 * stored row. The click handlers parse the text boxes into the fields and run an INSERT or UPDATE;
 * on success they return the browser to the driver profile page, while parse errors and other
 * exceptions each show their own alert.
 */
using System;
using ZenviVia.Role;
using ZenviVia.Data;
using System.Data;

namespace ZenviVia.Web.vehiclemanagement.deductionreport
{
    public partial class AddDeductionReport : BasePage
    {
        /// <summary>
        /// Scratch values filled from the text boxes by the click handlers; they are not kept
        /// between requests.
        /// </summary>
        float takepoints;
        string reason;
        string place;
        string remarks;
        DateTime occurdate;
        /// <summary>
        /// Kept in ViewState so the value survives postbacks; Convert.ToInt32 turns a missing entry
        /// into 0.
        /// </summary>
        int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }
        int vehicledriverprofileid { get { return Convert.ToInt32(ViewState["vehicledriverprofileid"]); } set { ViewState["vehicledriverprofileid"] = value; } }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (Request.QueryString["id"] != null && Request.QueryString["id"] != string.Empty)
                {
                    id = Convert.ToInt32(Request.QueryString["id"]);
                }
                if (Request.QueryString["vehicledriverprofileid"] != null && Request.QueryString["vehicledriverprofileid"] != string.Empty)
                {
                    vehicledriverprofileid = Convert.ToInt32(Request.QueryString["vehicledriverprofileid"]);
                }
            }
            // The button is recreated on every request so its Click handler is wired before
            // postback events are raised; which handler is attached depends on action=modi.
            System.Web.UI.WebControls.Button m_Button = new System.Web.UI.WebControls.Button();
            System.Web.UI.WebControls.Label m_Label = new System.Web.UI.WebControls.Label();
            m_Label.ID = "lblSpace";
            m_Label.Text = "&nbsp;";
            System.Web.UI.HtmlControls.HtmlInputReset m_Reset = new System.Web.UI.HtmlControls.HtmlInputReset();
            m_Reset.ID = "ResetForm";
            m_Reset.Value = "重置";
            if (!string.IsNullOrEmpty(Request.QueryString["action"]) && Request.QueryString["action"].Trim().ToLower() == "modi")
            {
                m_Button.Click += new EventHandler(_Modify_Click);
                m_Button.ID = "_Modify";
                m_Button.Text = "修改";
                Title = "修改扣分记录";

            }
            else
            {
                m_Button.Click += new EventHandler(_Submit_Click);
                m_Button.ID = "_Submit";
                m_Button.Text = "保存";

            }
            PlaceHolder1.Controls.Add(m_Button);
            PlaceHolder1.Controls.Add(m_Label);
            PlaceHolder1.Controls.Add(m_Reset);
            // Runs only on the first load with an id; Rows[0] requires a row with that PKID, and
            // the date is shown in yyyy-MM-dd form.
            if (!IsPostBack && !string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                id = Convert.ToInt32(Request.QueryString["id"]);
                string strSql = "SELECT PKID, Reason, Place, OccurDate, TakePoints, Remarks, DriverID FROM oaVehicleDeductionReport1 "
    + " WHERE (PKID = " + id + ")";
                System.Data.DataTable myData = ZenviVia.Data.SqlHelper.ExecuteDataset(
                    SystemConfig.ConnectionString,
                    System.Data.CommandType.Text, strSql).Tables[0];
                _Reason.Text = myData.Rows[0]["Reason"].ToString();
                _Place.Text = myData.Rows[0]["Place"].ToString();
                _OccurDate.Text = string.Format("{0:yyyy-MM-dd}", myData.Rows[0]["OccurDate"]);
                _TakePoints.Text = myData.Rows[0]["TakePoints"].ToString();
                _Remarks.Text = myData.Rows[0]["Remarks"].ToString();
                myData.Dispose();

            }
        }
        protected void _Submit_Click(object sender, EventArgs e)
        {
            DateTime nowtime = DateTime.Now;
            try
            {
                reason = _Reason.Text;
                place = _Place.Text;
                // An empty date falls back to the current time and empty points to 0; other input
                // must parse, so points of "abc" raise FormatException and the number-entry alert.
                if (_OccurDate.Text.Trim() == "")
                    occurdate = nowtime;
                else
                occurdate = DateTime.Parse(_OccurDate.Text);
                if (_TakePoints.Text.Trim() == "")
                    takepoints = 0;
                else
                takepoints = float.Parse(_TakePoints.Text);
                remarks = _Remarks.Text;
                // Single quotes in reason, place and remarks are doubled so they stay inside their
                // SQL literals; the date and points use their default string forms, and DriverID
                // takes the profile ID from ViewState.
                string sql = "INSERT INTO oaVehicleDeductionReport1 (Reason, Place, OccurDate, TakePoints, Remarks, DriverID) VALUES ('"
                    + reason.Replace("'", "''") + "','"
                    + place.Replace("'", "''") + "','"
                    + occurdate + "'," 
                    + takepoints + ",'"
                    + remarks.Replace("'", "''") + "',"
                    + vehicledriverprofileid + ")";
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql);
                // The profile page is opened with the same profile ID that was written as
                // DriverID.
                RunJs("AlertMessage", "alert('扣分记录添加成功！');window.location.href='../ViewVehicleDriverProfile.aspx?id=" + vehicledriverprofileid + "';");
            }
            catch (FormatException)
            {
                RunJs("ErrorMsg", "alert('请在有标注的位置填写数字');");
            }
            catch (Exception)
            {
                RunJs("ErrorMsg", "alert('发生错误');");
            }
        }
        protected void _Modify_Click(object sender, EventArgs e)
        {
            DateTime nowtime = DateTime.Now;
            try
            {
                reason = _Reason.Text;
                place = _Place.Text;
                // Same parsing rules as on insert: an empty date becomes the current time, empty
                // points become 0, and unparsable input reaches the FormatException alert.
                if (_OccurDate.Text.Trim() == "")
                    occurdate = nowtime;
                else
                    occurdate = DateTime.Parse(_OccurDate.Text);
                if (_TakePoints.Text.Trim() == "")
                    takepoints = 0;
                else
                    takepoints = float.Parse(_TakePoints.Text);
                remarks = _Remarks.Text;
                // The update targets the record by the PKID kept in ViewState and leaves DriverID
                // unchanged; points are written as a quoted value.
                string sql = "UPDATE oaVehicleDeductionReport1 SET Reason ='"
                    + reason.Replace("'", "''") + "', Place ='"
                    + place.Replace("'", "''") + "', OccurDate ='"
                    + occurdate + "', TakePoints ='"
                    + takepoints + "', Remarks ='"
                    + remarks.Replace("'", "''") + "' WHERE (PKID = " + id + ")";
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql);
                RunJs("AlertMessage", "alert('扣分记录修改成功！');window.location.href='../ViewVehicleDriverProfile.aspx?id=" + vehicledriverprofileid + "';");
            }
            catch (FormatException)
            {
                RunJs("ErrorMsg", "alert('请在有标注的位置填写数字');");
            }
            catch (Exception)
            {
                RunJs("ErrorMsg", "alert('发生错误');");
            }
        }
    }
}
