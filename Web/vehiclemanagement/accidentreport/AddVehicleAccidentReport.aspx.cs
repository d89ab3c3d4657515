/*
 * Adds a vehicle accident record tied to an insurance record, or edits one when action is modi. On
 * the first request, the record id and vehicleinsuranceid move from the query string into view
 * state, and with an id the form is filled from oaVehicleAccidentReport1. On every request a
 * submit button is built whose Click handler is _Submit_Click or _Modify_Click. Both handlers read
 * the form into the public fields, run a parameterized INSERT or UPDATE through SqlHelper and send
 * the browser back to ViewVehicleInsurance.aspx for the same insurance record.
 */
namespace ZenviVia.Web.vehiclemanagement
{
	using ZenviVia.Data;
	using ZenviVia.Model;
	using ZenviVia.Vehicle;
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Data.SqlClient;
	using ZenviVia.Role;

	public class AddVehicleAccidentReport : BasePage
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.TextBox _AccidentDate;
		protected System.Web.UI.WebControls.TextBox _Reason;
		protected System.Web.UI.WebControls.TextBox _Place;
		protected System.Web.UI.WebControls.CheckBox _IsPunish;
		protected System.Web.UI.WebControls.TextBox _DriverName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden _DriverID;
		protected System.Web.UI.WebControls.TextBox _ReporterName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden _ReporterID;
		protected System.Web.UI.WebControls.TextBox _Remarks;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
		int ispunish;
		int driverid;
		int reporterid;
		public string reason;
		public string place;
		public string drivername;
		public string reportername;
		public string remarks;
		public DateTime accidentdate;
		/// <summary>
		/// Both ids live in view state because the query string is read only on the first request,
		/// while the handlers run on postbacks. An unset id reads as 0.
		/// </summary>
		public int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }
		public int vehicleinsuranceid { get { return Convert.ToInt32(ViewState["vehicleinsuranceid"]); } set { ViewState["vehicleinsuranceid"] = value; } }
		protected void Page_Load(object sender, EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				if(Request.QueryString["id"] != null && Request.QueryString["id"] != string.Empty)
				{
					id = Convert.ToInt32(Request.QueryString["id"]);
				}

				if(Request.QueryString["vehicleinsuranceid"] != null && Request.QueryString["vehicleinsuranceid"] != string.Empty)
				{
					vehicleinsuranceid = Convert.ToInt32(Request.QueryString["vehicleinsuranceid"]);
				}
			}

			// Created on every request, postbacks included, since the dynamic button has to exist
			// again for its Click event to be raised.
			Button submit = new Button();
			Label lbl = new Label();
			lbl.ID = "lblSpace";
			lbl.Text = "&nbsp;";
			HtmlInputReset reset = new HtmlInputReset();
			reset.ID = "ResetForm";
			reset.Value = "重置";

			// "modi" is matched after trimming and lowercasing; anything else gives the save
			// button.
			if(!string.IsNullOrEmpty(Request.QueryString["action"]) && Request.QueryString["action"].Trim().ToLower() == "modi")
			{
				submit.Click += new EventHandler(_Modify_Click);
				submit.ID = "_Modify";
				submit.Text = "修改";
				Title = "修改出险记录";
			}
			else
			{
				submit.Click += new EventHandler(_Submit_Click);
				submit.ID = "_Submit";
				submit.Text = "保存";
			}

			PlaceHolder1.Controls.Add(submit);
			PlaceHolder1.Controls.Add(lbl);
			PlaceHolder1.Controls.Add(reset);

			if(!IsPostBack && !string.IsNullOrEmpty(Request.QueryString["id"]))
			{
				id = Convert.ToInt32(Request.QueryString["id"]);
				string sqlCmd =
					"SELECT PKID, AccidentDate, Reason, Place, IsPunish, DriverID, DriverName, ReporterID, ReporterName, Remarks, VehicleInsuranceID FROM oaVehicleAccidentReport1 WHERE (PKID = "
					+ id + ")";
				// Columns are read by position in SELECT order. GetString and GetInt32 throw on a
				// null column, and a missing row leaves the form blank.
				SqlDataReader sqldr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sqlCmd);
				if(sqldr.Read())
				{
					_AccidentDate.Text = string.Format("{0:yyyy-MM-dd}", sqldr.GetDateTime(1));
					_Reason.Text = sqldr.GetString(2);
					_Place.Text = sqldr.GetString(3);
					// GetInt32 needs an int column here; the box is checked only for the value 1.
					_IsPunish.Checked = sqldr.GetInt32(4) == 1;
					_DriverID.Value = sqldr.GetInt32(5).ToString();
					_DriverName.Text = sqldr.GetString(6);
					_ReporterID.Value = sqldr.GetInt32(7).ToString();
					_ReporterName.Text = sqldr.GetString(8);
					_Remarks.Text = sqldr.GetString(9);
				}
				// Closes the reader returned by SqlHelper.ExecuteReader once the row is copied.
				sqldr.Close();
			}
		}

		protected void _Submit_Click(object sender, EventArgs e)
		{
			DateTime now = DateTime.Now;
			try
			{
				// A blank accident date defaults to the moment of the click; text that is not a
				// date throws FormatException.
				if(_AccidentDate.Text.Trim() == "")
				{
					accidentdate = now;
				}
				else
				{
					accidentdate = DateTime.Parse(_AccidentDate.Text);
				}

				reason = _Reason.Text;
				place = _Place.Text;
				if(_IsPunish.Checked)
				{
					ispunish = 1;
				}
				else
				{
					ispunish = 0;
				}
				// Driver and reporter ids come from hidden inputs. Empty or non-numeric values
				// throw FormatException, and the numeric-fields prompt is shown instead of saving.
				driverid = int.Parse(_DriverID.Value);
				drivername = _DriverName.Text;
				reporterid = int.Parse(_ReporterID.Value);
				reportername = _ReporterName.Text;
				remarks = _Remarks.Text;

				string sqlstr = "INSERT INTO oaVehicleAccidentReport1 (AccidentDate, Reason, Place, IsPunish, DriverID, DriverName, ReporterID, ReporterName, Remarks, VehicleInsuranceID) VALUES (@AccidentDate, @Reason, @Place, @IsPunish, @DriverID, @DriverName, @ReporterID, @ReporterName, @Remarks, @VehicleInsuranceID)";
				SqlParameter[] parameters =
				{
					new SqlParameter("@AccidentDate", accidentdate),
					new SqlParameter("@Reason", reason),
					new SqlParameter("@Place", place),
					new SqlParameter("@IsPunish", ispunish),
					new SqlParameter("@DriverID", driverid),
					new SqlParameter("@DriverName", drivername),
					new SqlParameter("@ReporterID", reporterid),
					new SqlParameter("@ReporterName", reportername),
					new SqlParameter("@Remarks", remarks),
					new SqlParameter("@VehicleInsuranceID", vehicleinsuranceid)
				};
				// VehicleInsuranceID comes from view state, so a page opened without
				// vehicleinsuranceid saves 0 and returns to ViewVehicleInsurance.aspx?id=0.
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,
															CommandType.Text,
															sqlstr,
															parameters);
				RunJs("AlertMessage", "alert('出险记录添加成功！');window.location.href='../ViewVehicleInsurance.aspx?id=" + vehicleinsuranceid + "';");
			}
			catch(FormatException)
			{
				// Reached for bad dates or ids. FormatException must precede the broader Exception
				// catch, which gives any other failure, such as a database error, the generic
				// message.
				RunJs("ErrorMsg", "alert('请在有标注的位置填写数字');");
			}
			catch(Exception)
			{
				RunJs("ErrorMsg", "alert('发生错误');");
			}
		}

		protected void _Modify_Click(object sender, EventArgs e)
		{

			DateTime now = DateTime.Now;
			try
			{
				if(_AccidentDate.Text.Trim() == "")
				{
					accidentdate = now;
				}
				else
				{
					accidentdate = DateTime.Parse(_AccidentDate.Text);
				}

				reason = _Reason.Text;
				place = _Place.Text;
				if(_IsPunish.Checked)
				{
					ispunish = 1;
				}
				else
				{
					ispunish = 0;
				}
				driverid = int.Parse(_DriverID.Value);
				drivername = _DriverName.Text;
				reporterid = int.Parse(_ReporterID.Value);
				reportername = _ReporterName.Text;
				remarks = _Remarks.Text;

				// Updates the row whose PKID is the id kept in view state and leaves
				// VehicleInsuranceID unchanged. The return link uses the vehicleinsuranceid from
				// view state.
				string sqlstr = "UPDATE oaVehicleAccidentReport1 SET AccidentDate = @AccidentDate, Reason = @Reason, Place = @Place, IsPunish = @IsPunish, DriverID = @DriverID, DriverName = @DriverName, ReporterID = @ReporterID, ReporterName = @ReporterName, Remarks = @Remarks WHERE (PKID = @PKID)";
				SqlParameter[] parameters =
				{
					new SqlParameter("@AccidentDate", accidentdate),
					new SqlParameter("@Reason", reason),
					new SqlParameter("@Place", place),
					new SqlParameter("@IsPunish", ispunish),
					new SqlParameter("@DriverID", driverid),
					new SqlParameter("@DriverName", drivername),
					new SqlParameter("@ReporterID", reporterid),
					new SqlParameter("@ReporterName", reportername),
					new SqlParameter("@Remarks", remarks),
					new SqlParameter("@PKID", id)
				};
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,
															CommandType.Text,
															sqlstr,
															parameters);
				RunJs("AlertMessage", "alert('出险记录修改成功！');window.location.href='../ViewVehicleInsurance.aspx?id=" + vehicleinsuranceid + "';");
			}
			catch(FormatException)
			{
				RunJs("ErrorMsg", "alert('请在有标注的位置填写数字');");
			}
			catch(Exception)
			{
				RunJs("ErrorMsg", "alert('发生错误');");
			}
		}
	}
}
