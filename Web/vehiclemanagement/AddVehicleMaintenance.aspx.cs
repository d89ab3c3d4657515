/*
 * Adds or edits one vehicle repair record in oaVehicleMaintenance1. Page_Load builds the save
 * button on every request and wires it to _Submit_Click, or to _Modify_Click when action=modi. On
 * the first request with an id, it fills the form from that row and keeps the id in ViewState.
 * Both handlers read the form into the private fields, turning empty numeric boxes into 0 and an
 * empty date into the current time, then run a parameterized INSERT or UPDATE through SqlHelper
 * and report the outcome through RunJs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Web.vehiclemanagement
{
    public class AddVehicleMaintenance : BasePage
    {
        protected HtmlForm form1;
        protected SqlDataSource SqlDataSource1;
        protected DropDownList _LicensePlateNumber;
        protected TextBox _Mileage;
        protected TextBox _RepairDate;
        protected DropDownList _RepairType;
        protected TextBox _RepairPart;
        protected TextBox _ReplacedPart;
        protected TextBox _MaintenanceCompany;
        protected TextBox _ContactTelNumber;
        protected TextBox _ContactPersonName;
        protected HtmlInputHidden _ContactPerson;
        protected TextBox _MaintenanceCompanyAddress;
        protected TextBox _DetailsOfCharges;
        protected TextBox _RepairPartNumber;
        protected TextBox _UnitPrice;
        protected TextBox _TotalMount;
        protected TextBox _Remarks;
        protected PlaceHolder PlaceHolder1;

        /// <summary>
        /// These private fields hold one parsed copy of the form for the current postback. The page
        /// object is new on each request, so they are not kept between requests.
        /// </summary>
        private int maintenanceid;
        /// <summary>
        /// repairtype holds the selected repair type value, or 0 when none is chosen.
        /// </summary>
        private int repairtype;
        private int repairpartnumber;
        private int licenseplatenumberid;
        private string licenseplatenumber;
        private string repairpart;
        private string replacedpart;
        private string maintenancecompany;
        private string contacttelnumber;
        private string contactperson;
        private string contactpersonname;
        private string maintenancecompanyaddress;
        private string detailsofcharges;
        private string remarks;
        private float mileage;
        private float unitprice;
        private float totalmount;
        private DateTime repairdate;
        /// <summary>
        /// The id is kept in ViewState because the page is rebuilt on each request. _Modify_Click
        /// reads it on the postback to pick the row, and it reads 0 when it was never set.
        /// </summary>
        private int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The save button is created in code, so it must be rebuilt with the same ID on every
            // request, postbacks included, before ASP.NET can raise its Click event.
            Button bSave = new Button();
            Label lblSpace = new Label();
            lblSpace.ID = "lblSpace";
            lblSpace.Text = "&nbsp;";
            HtmlInputReset hReset = new HtmlInputReset();
            hReset.ID = "ResetForm";
            hReset.Value = "重置";

            // action is compared trimmed and in lower case, so "Modi" or " modi " also selects
            // edit mode. Any other value, or none, means insert.
            if (!string.IsNullOrEmpty(Request.QueryString["action"]) && Request.QueryString["action"].Trim().ToLower() == "modi")
            {
                bSave.Click += new EventHandler(_Modify_Click);
                bSave.ID = "_Modify";
                bSave.Text = "修改";
                this.Title = "修改车辆维修记录";
            }
            else
            {
                bSave.Click += new EventHandler(_Submit_Click);
                bSave.ID = "_Submit";
                bSave.Text = "保存";
            }

            // Inside PlaceHolder1 the order is the button, then a non-breaking space, then the
            // reset input.
            PlaceHolder1.Controls.Add(bSave);
            PlaceHolder1.Controls.Add(lblSpace);
            PlaceHolder1.Controls.Add(hReset);

            // Loading only when the request is not a postback keeps the user's edits from being
            // overwritten by the stored row.
            if (!IsPostBack && !string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                id = Convert.ToInt32(Request.QueryString["id"]);
                // id has already been converted to int, so only a number goes into the WHERE
                // clause.
                string sql = "SELECT PKID, MaintenanceID, LicensePlateNumber, Mileage, RepairDate, RepairType, RepairPart, ReplacedPart, MaintenanceCompany, ContactTelNumber, ContactPerson, ContactPersonName, MaintenanceCompanyAddress, DetailsOfCharges, RepairPartNumber, UnitPrice, TotalMount, Remarks, LicensePlateNumberID FROM oaVehicleMaintenance1 WHERE (PKID = " + id + ")";

                try
                {
                    DataTable dt = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, System.Data.CommandType.Text, sql).Tables[0];
                    // If no row has this PKID, Rows[0] throws and the generic error alert below is
                    // shown.
                    _LicensePlateNumber.SelectedValue = dt.Rows[0]["LicensePlateNumberID"].ToString();
                    _Mileage.Text = dt.Rows[0]["Mileage"].ToString();
                    // The date is shown as yyyy-MM-dd, a form that DateTime.Parse accepts again
                    // when saving.
                    _RepairDate.Text = string.Format("{0:yyyy-MM-dd}", dt.Rows[0]["RepairDate"]);
                    _RepairType.SelectedValue = dt.Rows[0]["RepairType"].ToString();
                    _RepairPart.Text = dt.Rows[0]["RepairPart"].ToString();
                    _ReplacedPart.Text = dt.Rows[0]["ReplacedPart"].ToString();
                    _MaintenanceCompany.Text = dt.Rows[0]["MaintenanceCompany"].ToString();
                    _ContactTelNumber.Text = dt.Rows[0]["ContactTelNumber"].ToString();
                    // ContactPerson is a hidden input that is filled alongside the visible
                    // ContactPersonName box, and both are saved.
                    _ContactPerson.Value = dt.Rows[0]["ContactPerson"].ToString();
                    _ContactPersonName.Text = dt.Rows[0]["ContactPersonName"].ToString();
                    _MaintenanceCompanyAddress.Text = dt.Rows[0]["MaintenanceCompanyAddress"].ToString();
                    _DetailsOfCharges.Text = dt.Rows[0]["DetailsOfCharges"].ToString();
                    _RepairPartNumber.Text = dt.Rows[0]["RepairPartNumber"].ToString();
                    _UnitPrice.Text = dt.Rows[0]["UnitPrice"].ToString();
                    _TotalMount.Text = dt.Rows[0]["TotalMount"].ToString();
                    _Remarks.Text = dt.Rows[0]["Remarks"].ToString();
                    // dt is disposed only when every field loaded, because an exception skips this
                    // line.
                    dt.Dispose();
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

        /// <summary>
        /// Inserts a new record from the form. Any parse or database error is turned into an alert
        /// instead of a saved row.
        /// </summary>
        protected void _Submit_Click(object sender, EventArgs e)
        {
            // One timestamp is taken up front and used when the repair date is left empty.
            DateTime currDT = DateTime.Now;

            try
            {
                // SelectedItem.Text is stored as the plate number text, while its Value is parsed
                // later into LicensePlateNumberID.
                licenseplatenumber = _LicensePlateNumber.SelectedItem.Text;
                if (_Mileage.Text.Trim() == "")
                {
                    mileage = 0.0F;
                }
                else
                {
                    // float.Parse uses the server's current culture. For example, "1234.5" gives
                    // 1234.5F, while "abc" throws FormatException and shows the fill-in-numbers
                    // alert.
                    mileage = float.Parse(_Mileage.Text);
                }

                if (_RepairDate.Text.Trim() == "")
                {
                    // An empty date box saves the full time the button was clicked, not just the
                    // day.
                    repairdate = currDT;
                }
                else
                {
                    repairdate = DateTime.Parse(_RepairDate.Text);
                }

                // For a DropDownList, Text returns the selected value, so this tests for an empty
                // selected value before int.Parse.
                if (_RepairType.Text.Trim() == "")
                {
                    repairtype = 0;
                }
                else
                {
                    repairtype = int.Parse(_RepairType.SelectedValue);
                }

                repairpart = _RepairPart.Text;
                replacedpart = _ReplacedPart.Text;
                maintenancecompany = _MaintenanceCompany.Text;
                contacttelnumber = _ContactTelNumber.Text;
                contactperson = _ContactPerson.Value;
                contactpersonname = _ContactPersonName.Text;
                maintenancecompanyaddress = _MaintenanceCompanyAddress.Text;
                detailsofcharges = _DetailsOfCharges.Text;

                if (_RepairPartNumber.Text.Trim() == "")
                {
                    repairpartnumber = 0;
                }
                else
                {
                    // RepairPartNumber must be a whole number: "3" gives 3, but "2.5" throws
                    // FormatException.
                    repairpartnumber = int.Parse(_RepairPartNumber.Text);
                }

                if (_UnitPrice.Text.Trim() == "")
                {
                    // An empty unit price is saved as 0.0F, not as NULL.
                    unitprice = 0.0F;
                }
                else
                {
                    unitprice = float.Parse(_UnitPrice.Text);
                }

                if (_TotalMount.Text.Trim() == "")
                {
                    totalmount = 0.0F;
                }
                else
                {
                    // TotalMount is parsed from its own box and is not computed here from
                    // UnitPrice and RepairPartNumber.
                    totalmount = float.Parse(_TotalMount.Text);
                }

                remarks = _Remarks.Text;
                // int.Parse of the item Value throws FormatException if the selected plate has a
                // non-numeric value, which also ends in the numbers alert.
                licenseplatenumberid = int.Parse(_LicensePlateNumber.SelectedItem.Value);

                // MaintenanceID takes the maintenanceid field, which nothing on this page sets, so
                // it is inserted as 0, the same value the UPDATE writes.
                string sql = "INSERT INTO oaVehicleMaintenance1 (MaintenanceID, LicensePlateNumber, Mileage, RepairDate, RepairType, RepairPart, ReplacedPart, MaintenanceCompany, ContactTelNumber, ContactPerson, MaintenanceCompanyAddress, DetailsOfCharges, RepairPartNumber, UnitPrice, TotalMount, Remarks, ContactPersonName, LicensePlateNumberID) VALUES (@MaintenanceID, @LicensePlateNumber, @Mileage, @RepairDate, @RepairType, @RepairPart, @ReplacedPart, @MaintenanceCompany, @ContactTelNumber, @ContactPerson, @MaintenanceCompanyAddress, @DetailsOfCharges, @RepairPartNumber, @UnitPrice, @TotalMount, @Remarks, @ContactPersonName, @LicensePlateNumberID)";
                // Parameter names must match the @ placeholders in the statement above. The order
                // of the array does not matter because parameters bind by name.
                SqlParameter[] parms = new SqlParameter[]
                {
                    new SqlParameter("@MaintenanceID", maintenanceid),
                    new SqlParameter("@LicensePlateNumber", licenseplatenumber),
                    new SqlParameter("@Mileage", mileage),
                    new SqlParameter("@RepairDate", repairdate),
                    new SqlParameter("@RepairType", repairtype),
                    new SqlParameter("@RepairPart", repairpart),
                    new SqlParameter("@ReplacedPart", replacedpart),
                    new SqlParameter("@MaintenanceCompany", maintenancecompany),
                    new SqlParameter("@ContactTelNumber", contacttelnumber),
                    new SqlParameter("@ContactPerson", contactperson),
                    new SqlParameter("@MaintenanceCompanyAddress", maintenancecompanyaddress),
                    new SqlParameter("@DetailsOfCharges", detailsofcharges),
                    new SqlParameter("@RepairPartNumber", repairpartnumber),
                    new SqlParameter("@UnitPrice", unitprice),
                    new SqlParameter("@TotalMount", totalmount),
                    new SqlParameter("@Remarks", remarks),
                    new SqlParameter("@ContactPersonName", contactpersonname),
                    new SqlParameter("@LicensePlateNumberID", licenseplatenumberid)
                };
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql, parms);
                // RunJs shows the alert and then navigates to ManageVehicleMaintenance.aspx. This
                // line is reached only after ExecuteNonQuery returns without throwing.
                RunJs("AlertMessage", "alert('维修资料添加成功！');window.location.href='ManageVehicleMaintenance.aspx';");
            }
            catch (FormatException)
            {
                // FormatException comes from the int, float and DateTime parses above. It is
                // caught before the general handler because the more specific catch must come
                // first.
                RunJs("ErrorMsg", "alert('请在有标注的位置填写数字');");
            }
            catch (Exception)
            {
                // Any other error, such as a failed connection, shows only a generic alert, and
                // the exception details are not kept.
                RunJs("ErrorMsg", "alert('发生错误');");
            }
        }

        /// <summary>
        /// Saves the form over the row whose PKID is in ViewState. The field parsing matches
        /// _Submit_Click step for step, so a change to one should be made in the other as well.
        /// </summary>
        protected void _Modify_Click(object sender, EventArgs e)
        {
            DateTime currDT = DateTime.Now;

            try
            {
                licenseplatenumber = _LicensePlateNumber.SelectedItem.Text;
                // The same empty checks as in _Submit_Click apply here: an empty mileage, part
                // count, unit price or total becomes 0.
                if (_Mileage.Text.Trim() == "")
                {
                    mileage = 0.0F;
                }
                else
                {
                    mileage = float.Parse(_Mileage.Text);
                }

                if (_RepairDate.Text.Trim() == "")
                {
                    repairdate = currDT;
                }
                else
                {
                    repairdate = DateTime.Parse(_RepairDate.Text);
                }

                if (_RepairType.Text.Trim() == "")
                {
                    repairtype = 0;
                }
                else
                {
                    repairtype = int.Parse(_RepairType.SelectedValue);
                }

                repairpart = _RepairPart.Text;
                replacedpart = _ReplacedPart.Text;
                maintenancecompany = _MaintenanceCompany.Text;
                contacttelnumber = _ContactTelNumber.Text;
                contactperson = _ContactPerson.Value;
                contactpersonname = _ContactPersonName.Text;
                maintenancecompanyaddress = _MaintenanceCompanyAddress.Text;
                detailsofcharges = _DetailsOfCharges.Text;

                if (_RepairPartNumber.Text.Trim() == "")
                {
                    repairpartnumber = 0;
                }
                else
                {
                    repairpartnumber = int.Parse(_RepairPartNumber.Text);
                }

                if (_UnitPrice.Text.Trim() == "")
                {
                    unitprice = 0.0F;
                }
                else
                {
                    unitprice = float.Parse(_UnitPrice.Text);
                }

                if (_TotalMount.Text.Trim() == "")
                {
                    totalmount = 0.0F;
                }
                else
                {
                    totalmount = float.Parse(_TotalMount.Text);
                }

                remarks = _Remarks.Text;
                licenseplatenumberid = int.Parse(_LicensePlateNumber.SelectedItem.Value);

                // The UPDATE writes MaintenanceID as a literal 0, so the array below has no
                // @MaintenanceID, and it adds @PKID for the WHERE clause.
                string sql = "UPDATE oaVehicleMaintenance1 SET MaintenanceID =0, LicensePlateNumber =@LicensePlateNumber, Mileage =@Mileage, RepairDate =@RepairDate, RepairType =@RepairType, RepairPart =@RepairPart, ReplacedPart =@ReplacedPart, MaintenanceCompany =@MaintenanceCompany, ContactTelNumber =@ContactTelNumber, ContactPerson =@ContactPerson, MaintenanceCompanyAddress =@MaintenanceCompanyAddress, DetailsOfCharges =@DetailsOfCharges, RepairPartNumber =@RepairPartNumber, UnitPrice =@UnitPrice, TotalMount =@TotalMount, Remarks =@Remarks, ContactPersonName=@ContactPersonName, LicensePlateNumberID=@LicensePlateNumberID WHERE (PKID = @PKID)";
                // @PKID comes from the id property. It is 0 when the page was opened without an
                // id, and then only a row with PKID 0 could be changed.
                SqlParameter[] parms = new SqlParameter[]
                {
                    new SqlParameter("@LicensePlateNumber", licenseplatenumber),
                    new SqlParameter("@Mileage", mileage),
                    new SqlParameter("@RepairDate", repairdate),
                    new SqlParameter("@RepairType", repairtype),
                    new SqlParameter("@RepairPart", repairpart),
                    new SqlParameter("@ReplacedPart", replacedpart),
                    new SqlParameter("@MaintenanceCompany", maintenancecompany),
                    new SqlParameter("@ContactTelNumber", contacttelnumber),
                    new SqlParameter("@ContactPerson", contactperson),
                    new SqlParameter("@MaintenanceCompanyAddress", maintenancecompanyaddress),
                    new SqlParameter("@DetailsOfCharges", detailsofcharges),
                    new SqlParameter("@RepairPartNumber", repairpartnumber),
                    new SqlParameter("@UnitPrice", unitprice),
                    new SqlParameter("@TotalMount", totalmount),
                    new SqlParameter("@Remarks", remarks),
                    new SqlParameter("@ContactPersonName", contactpersonname),
                    new SqlParameter("@LicensePlateNumberID", licenseplatenumberid),
                    new SqlParameter("@PKID", id)
                };

                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql, parms);
                RunJs("AlertMessage", "alert('维修资料添加成功！');window.location.href='ManageVehicleMaintenance.aspx';");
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
