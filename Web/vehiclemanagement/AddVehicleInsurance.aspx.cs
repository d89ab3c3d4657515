/*
 * Adds a vehicle insurance record, or edits one when action is modi, using the same form for both.
 * Page_Load builds the plate list and wires a client onchange. It also adds a submit button whose
 * Click handler and caption depend on the action, and on the first request with an id it fills the
 * form from oaVehicleInsurance1 and keeps the id in view state. _Submit_Click and _Modify_Click
 * read the form the same way into the staging fields, then run a parameterized INSERT or UPDATE
 * through SqlHelper. On success they send the browser to ManageVehicleInsurance.aspx.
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

	public class AddVehicleInsurance : BasePage
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
		protected System.Web.UI.WebControls.DropDownList _LicensePlateNumber;
		protected System.Web.UI.WebControls.TextBox _VehicleModel;
		protected System.Web.UI.WebControls.TextBox _PersonInsured;
		protected System.Web.UI.WebControls.DropDownList _InsuranceType;
		protected System.Web.UI.WebControls.TextBox _InsuranceType2;
		protected System.Web.UI.WebControls.TextBox _InsuranceCompany;
		protected System.Web.UI.WebControls.TextBox _PolicyNumber;
		protected System.Web.UI.WebControls.TextBox _InsuranceDate;
		protected System.Web.UI.WebControls.TextBox _ExpireDate;
		protected System.Web.UI.WebControls.TextBox _InsuredAmount;
		protected System.Web.UI.WebControls.TextBox _PolicyHolderName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden _PolicyHolder;
		protected System.Web.UI.WebControls.TextBox _TravelRegion;
		protected System.Web.UI.WebControls.TextBox _ServicePhone;
		protected System.Web.UI.WebControls.CheckBox _IsExpireAlert;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		/// <summary>
		/// Staging fields, filled from the form by the click handlers just before each SQL
		/// statement. A new page instance is created per request, so they hold nothing between
		/// requests.
		/// </summary>
		int insurancetype;
		int policyholder;
		int isexpirealert;
		int licenseplatenumberid;
		float insuredamount;
		string licenseplatenumber;
		string vehiclemodel;
		string personinsured;
		string insurancecompany;
		string policynumber;
		DateTime insurancedate;
		DateTime expiredate;
		string travelregion;
		string servicephone;
		string insurancetype1;
		/// <summary>
		/// Kept in view state because the id arrives in the query string only on the first request,
		/// while _Modify_Click runs on a postback. An unset value reads as 0, since Convert.ToInt32
		/// of null is 0.
		/// </summary>
		private int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }
		string policyholdername;
		protected void Page_Load(object sender, EventArgs e)
		{
			// The button, spacer and reset input are created in code on every request, postbacks
			// included. A dynamic button must exist again during the postback for its Click event
			// to be raised.
			Button submit = new Button();
			Label lbl = new Label();
			lbl.ID = "lblSpace";
			lbl.Text = "&nbsp;";
			HtmlInputReset reset = new HtmlInputReset();
			reset.ID = "ResetForm";
			reset.Value = "重置";

			ListItem litem = new ListItem();
			litem.Text = "请选择车牌号码";
			litem.Value = "0";
			this._LicensePlateNumber.Items.Add(litem);

			string sqlstr = "SELECT PKID, LicensePlateNumber FROM oaVehicleProfile1";
			SqlDataReader sqldr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sqlstr);
			while(sqldr.Read())
			{
				ListItem vhc = new ListItem();
				// Each vehicle becomes an item whose text is the plate number and whose value is
				// its PKID; that value is later saved as LicensePlateNumberID.
				vhc.Text = sqldr.GetString(1);
				vhc.Value = sqldr.GetInt32(0).ToString();
				this._LicensePlateNumber.Items.Add(vhc);
			}
			sqldr.Close();

			string jsPath = "../Images/ajaxrequest.js";
			// The include is registered under a single key, so it is written once per page. The
			// list's onchange calls setvehiclemodel in the browser.
			this.Page.ClientScript.RegisterClientScriptInclude("myKey", jsPath);
			this._LicensePlateNumber.Attributes.Add("onchange", "setvehiclemodel();");

			// The action test trims and lowercases, so " MODI " also selects modify mode and sets
			// the page title. Any other value, or none, gives the save button.
			if(!string.IsNullOrEmpty(Request.QueryString["action"]) && Request.QueryString["action"].Trim().ToLower() == "modi")
			{
				submit.Click += new EventHandler(_Modify_Click);
				submit.ID = "_Modify";
				submit.Text = "修改";
				Title = "修改车辆投保信息";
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

			// Runs only on the first request, so values the user typed are not overwritten by the
			// stored row on postback.
			if(!IsPostBack && !string.IsNullOrEmpty(Request.QueryString["id"]))
			{
				id = Convert.ToInt32(Request.QueryString["id"]);
				string sqlCmd = "SELECT PKID, LicensePlateNumber, VehicleModel, PersonInsured, InsuranceType1, InsuranceCompany, InsuranceDate, PolicyNumber, ExpireDate, InsuredAmount, PolicyHolder, TravelRegion, ServicePhone, IsExpireAlert, PolicyHolderName, LicensePlateNumberID FROM oaVehicleInsurance1 WHERE (PKID = " + id + ")";
				DataTable dt = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, sqlCmd).Tables[0];
				// Rows[0] throws if no record has this PKID. Setting SelectedValue throws if the
				// stored vehicle id is not among the list items.
				this._LicensePlateNumber.SelectedValue = dt.Rows[0]["LicensePlateNumberID"].ToString();
				this._VehicleModel.Text = dt.Rows[0]["VehicleModel"].ToString();
				this._PersonInsured.Text = dt.Rows[0]["PersonInsured"].ToString();
				_InsuranceType2.Text = dt.Rows[0]["InsuranceType1"].ToString();
				_InsuranceCompany.Text = dt.Rows[0]["InsuranceCompany"].ToString();
				// Dates are shown as yyyy-MM-dd; a null date formats to an empty string.
				_InsuranceDate.Text = String.Format("{0:yyyy-MM-dd}", dt.Rows[0]["InsuranceDate"]);
				_PolicyNumber.Text = dt.Rows[0]["PolicyNumber"].ToString();
				_ExpireDate.Text = String.Format("{0:yyyy-MM-dd}", dt.Rows[0]["ExpireDate"]);
				_InsuredAmount.Text = dt.Rows[0]["InsuredAmount"].ToString();
				_PolicyHolder.Value = dt.Rows[0]["PolicyHolder"].ToString();
				_TravelRegion.Text = dt.Rows[0]["TravelRegion"].ToString();
				_ServicePhone.Text = dt.Rows[0]["ServicePhone"].ToString();
				// The box is checked only when the stored value's text is exactly "1".
				_IsExpireAlert.Checked = dt.Rows[0]["IsExpireAlert"].ToString() == "1";
				_PolicyHolderName.Text = dt.Rows[0]["PolicyHolderName"].ToString();

				dt.Dispose();
			}
		}

		protected void _Submit_Click(object sender, EventArgs e)
		{
			DateTime now = DateTime.Now;

			try
			{
				licenseplatenumber = _LicensePlateNumber.SelectedItem.Text;

				vehiclemodel = _VehicleModel.Text;

				personinsured = _PersonInsured.Text;

				insurancetype1 = _InsuranceType2.Text;

				insurancecompany = _InsuranceCompany.Text;

				policynumber = _PolicyNumber.Text;

				// A blank insurance or expiry date defaults to the moment of the click. Other text
				// is parsed with the current culture and throws FormatException if it is not a
				// date.
				if(_InsuranceDate.Text.Trim() == "")
				{
					insurancedate = now;
				}
				else
				{
					insurancedate = DateTime.Parse(_InsuranceDate.Text);
				}

				if(_ExpireDate.Text.Trim() == "")
				{
					expiredate = now;
				}
				else
				{
					expiredate = DateTime.Parse(_ExpireDate.Text);
				}

				// A blank amount stores 0. For example, "1500.5" becomes 1500.5f, and "abc" throws
				// FormatException.
				if(_InsuredAmount.Text.Trim() == "")
				{
					insuredamount = 0.00f;
				}
				else
				{
					insuredamount = float.Parse(_InsuredAmount.Text);
				}

				// The holder's id comes from a hidden input. If it is empty or not an integer,
				// int.Parse throws FormatException and the numeric-fields prompt is shown.
				policyholder = int.Parse(_PolicyHolder.Value);
				travelregion = _TravelRegion.Text;
				servicephone = _ServicePhone.Text;

				if(_IsExpireAlert.Checked)
				{
					isexpirealert = 1;
				}
				else
				{
					isexpirealert = 0;
				}
				policyholdername = _PolicyHolderName.Text;
				licenseplatenumberid = int.Parse(this._LicensePlateNumber.SelectedItem.Value);

				// The plate text and its id both come from SelectedItem, so they are stored side
				// by side. All values are passed as SqlParameters rather than spliced into the
				// text.
				string sqlstr = "INSERT INTO oaVehicleInsurance1 (LicensePlateNumber, VehicleModel, PersonInsured, InsuranceType, InsuranceCompany, PolicyNumber, InsuranceDate, ExpireDate, InsuredAmount, PolicyHolder, TravelRegion, ServicePhone, IsExpireAlert, PolicyHolderName, LicensePlateNumberID, InsuranceType1) VALUES (@LicensePlateNumber, @VehicleModel, @PersonInsured, @InsuranceType, @InsuranceCompany, @PolicyNumber, @InsuranceDate, @ExpireDate, @InsuredAmount, @PolicyHolder, @TravelRegion, @ServicePhone, @IsExpireAlert, @PolicyHolderName, @LicensePlateNumberID, @InsuranceType1)";
				SqlParameter[] parameters =
				{
					new SqlParameter("@LicensePlateNumber", licenseplatenumber),
					new SqlParameter("@VehicleModel", vehiclemodel),
					new SqlParameter("@PersonInsured", personinsured),
					new SqlParameter("@InsuranceType", insurancetype),
					new SqlParameter("@InsuranceCompany", insurancecompany),
					new SqlParameter("@PolicyNumber", policynumber),
					new SqlParameter("@InsuranceDate", insurancedate),
					new SqlParameter("@ExpireDate", expiredate),
					new SqlParameter("@InsuredAmount", insuredamount),
					new SqlParameter("@PolicyHolder", policyholder),
					new SqlParameter("@TravelRegion", travelregion),
					new SqlParameter("@ServicePhone", servicephone),
					new SqlParameter("@IsExpireAlert", isexpirealert),
					new SqlParameter("@PolicyHolderName", policyholdername),
					new SqlParameter("@LicensePlateNumberID", licenseplatenumberid),
					new SqlParameter("@InsuranceType1", insurancetype1)
				};
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sqlstr, parameters);
				// On success the alert is followed by navigation to the list page, so the form is
				// not shown again.
				RunJs("AlertMessage", "alert('投保资料添加成功！');window.location.href='ManageVehicleInsurance.aspx';");
			}
			catch(FormatException)
			{
				// Bad dates, amounts or ids land here. FormatException is caught before Exception
				// because C# rejects a catch made unreachable by an earlier, broader one; any
				// other failure, such as a database error, gets the generic message.
				RunJs("ErrorMsg", "alert('请在有标注的位置填写数字');");
			}
			catch(Exception)
			{
				RunJs("ErrorMsg", "alert('发生错误');");
			}
		}

		/// <summary>
		/// 修改车辆保险资料
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void _Modify_Click(object sender, EventArgs e)
		{
			// Reads and checks the form exactly as _Submit_Click does; only the statement and the
			// success message differ.
			DateTime now = DateTime.Now;

			try
			{
				licenseplatenumber = _LicensePlateNumber.SelectedItem.Text;

				vehiclemodel = _VehicleModel.Text;

				personinsured = _PersonInsured.Text;


				insurancetype1 = _InsuranceType2.Text;

				insurancecompany = _InsuranceCompany.Text;

				policynumber = _PolicyNumber.Text;

				if(_InsuranceDate.Text.Trim() == "")
				{
					insurancedate = now;
				}
				else
				{
					insurancedate = DateTime.Parse(_InsuranceDate.Text);
				}

				if(_ExpireDate.Text.Trim() == "")
				{
					expiredate = now;
				}
				else
				{
					expiredate = DateTime.Parse(_ExpireDate.Text);
				}

				if(_InsuredAmount.Text.Trim() == "")
				{
					insuredamount = 0.00f;
				}
				else
				{
					insuredamount = float.Parse(_InsuredAmount.Text);
				}

				policyholder = int.Parse(_PolicyHolder.Value);
				travelregion = _TravelRegion.Text;
				servicephone = _ServicePhone.Text;

				if(_IsExpireAlert.Checked)
				{
					isexpirealert = 1;
				}
				else
				{
					isexpirealert = 0;
				}
				policyholdername = _PolicyHolderName.Text;
				licenseplatenumberid = int.Parse(this._LicensePlateNumber.SelectedItem.Value);

				// Updates the row whose PKID is the id kept in view state, so a page opened
				// without an id matches PKID 0. Unlike the INSERT, it sets InsuranceType1 but not
				// InsuranceType.
				string sqlstr = "UPDATE oaVehicleInsurance1 SET LicensePlateNumber = @LicensePlateNumber, VehicleModel = @VehicleModel, PersonInsured = @PersonInsured, InsuranceType1 = @InsuranceType1, InsuranceCompany = @InsuranceCompany, PolicyNumber = @PolicyNumber, InsuranceDate = @InsuranceDate, ExpireDate = @ExpireDate, InsuredAmount = @InsuredAmount, PolicyHolder = @PolicyHolder, TravelRegion = @TravelRegion, ServicePhone = @ServicePhone, IsExpireAlert = @IsExpireAlert, PolicyHolderName = @PolicyHolderName, LicensePlateNumberID = @LicensePlateNumberID WHERE PKID = @PKID";
				SqlParameter[] parameters =
				{
					new SqlParameter("@LicensePlateNumber", licenseplatenumber),
					new SqlParameter("@VehicleModel", vehiclemodel),
					new SqlParameter("@PersonInsured", personinsured),
					new SqlParameter("@InsuranceType1", insurancetype1),
					new SqlParameter("@InsuranceCompany", insurancecompany),
					new SqlParameter("@PolicyNumber", policynumber),
					new SqlParameter("@InsuranceDate", insurancedate),
					new SqlParameter("@ExpireDate", expiredate),
					new SqlParameter("@InsuredAmount", insuredamount),
					new SqlParameter("@PolicyHolder", policyholder),
					new SqlParameter("@TravelRegion", travelregion),
					new SqlParameter("@ServicePhone", servicephone),
					new SqlParameter("@IsExpireAlert", isexpirealert),
					new SqlParameter("@PolicyHolderName", policyholdername),
					new SqlParameter("@LicensePlateNumberID", licenseplatenumberid),
					new SqlParameter("@PKID", id)
				};
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sqlstr, parameters);
				RunJs("AlertMessage", "alert('投保资料修改成功！');window.location.href='ManageVehicleInsurance.aspx';");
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
