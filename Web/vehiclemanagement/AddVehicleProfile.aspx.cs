/*
 * Adds a vehicle profile row to oaVehicleProfile1, or edits an existing one, through a single form
 * whose save button is built in code. Page_Load picks the mode from the action query value: "modi"
 * wires the button to _Modify_Click, and anything else wires it to _Submit_Click. On the first
 * request that carries an id query value, Page_Load reads that row and fills every control. Both
 * handlers read the controls into the private fields, turning blank numbers into 0 and blank dates
 * into the click time. Each then builds one SQL text, with strings quoted through EscapeSql, and
 * runs it through SqlHelper. The row id for an update passes from Page_Load to _Modify_Click in
 * ViewState, with the static id field as the fallback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZenviVia.Data;
using ZenviVia.Role;
using ZenviVia.Documents;
using ZenviVia.Model;

namespace ZenviVia.Web.vehiclemanagement
{
    /// <summary>
    /// Code-behind for the add/edit form; it calls RunJs and GetImageUrl, which it gets from
    /// BasePage. The private fields below are filled by each click handler just before its SQL is
    /// built. A new page instance serves each request, so only the static id carries a value from
    /// one request to the next.
    /// </summary>
    public class AddVehicleProfile : BasePage
    {
        #region 页面控件
        protected HtmlForm form1;
        protected TextBox _LicensePlateNumber;
        protected DropDownList _VehicleType;
        protected TextBox _VehicleRegisterCertificate;
        protected TextBox _VehicleRegisterCost;
        protected TextBox _OwnUserName;
        /// <summary>
        /// Holds the owner's user id as text. Page_Load fills it from OwnUserID, and both handlers
        /// read it back with Convert.ToInt32, so it must contain an integer when saving.
        /// </summary>
        protected HtmlInputHidden _OwnUserID;
        protected TextBox _OwnDepartmentName;
        /// <summary>
        /// Holds the owning department's id as text. Page_Load fills it from OwnDepartmentID, and
        /// both handlers parse it with int.Parse without a blank check.
        /// </summary>
        protected HtmlInputHidden _OwnDepartmentID;
        protected TextBox _VehicleModel;
        protected DropDownList _UserNature;
        protected TextBox _MotorNumber;
        protected TextBox _VehicleIdentifyCode;
        protected TextBox _RegisterDate;
        protected TextBox _IssueCertificateDate;
        protected TextBox _SeatNumber;
        protected TextBox _WheelHouseSeatNumber;
        protected TextBox _Weight;
        protected TextBox _PrepareWeight;
        protected TextBox _MaximumLoad;
        protected TextBox _TractionMass;
        protected TextBox _InnerDimensionOfLoadingPlatform;
        protected TextBox _NumberOfSpringPiecesOfRear_axleSteelBoard;
        protected TextBox _OverallSizes;
        protected TextBox _InspectionRecordDate;
        protected TextBox _TaxesAndDues;
        protected TextBox _TaxesAndDuesTurnOverDate;
        protected TextBox _VehicleAndVesselUsageTax;
        protected TextBox _VehicleAndVesselUsageTaxTurnoverDate;
        protected TextBox _TollCharge;
        protected TextBox _TollChargeTurnOverDate;
        protected TextBox _CompanyAddress;
        protected TextBox _TransportationPermit;
        protected TextBox _TransportationPermitSurveyDate;
        protected TextBox _LineCodenames;
        protected TextBox _LineCodenamesSurveyDate;
        protected TextBox _OtherCertificateNo;
        protected TextBox _OtherCertificateNoSurveyDate;
        protected TextBox _AppendInfomation;
        protected HtmlImage imgIcon;
        /// <summary>
        /// Keeps the picture path exactly as stored in VehiclePictureUrl. imgIcon shows the
        /// GetImageUrl form of the path, so saving from this field writes the raw path back and not
        /// the display form.
        /// </summary>
        protected HtmlInputHidden _ImageUrl;
        /// <summary>
        /// Receives the save button, the spacer label and the reset button, which Page_Load creates
        /// on every request.
        /// </summary>
        protected PlaceHolder PlaceHolder1;
        #endregion

        #region 变量
        private int vehicleid;                          //车辆编号
        private int vehicletype;                        //车辆类型
        private int ownuserid;                          //车辆所属用户编号
        private int usernature;                         //使用性质
        private int seatnumber;                         //载客定员
        private int wheelhouseseatnumber;               //车轮轴座数

        private int numberofspringpiecesofrear;         //钢板弹簧片数(后轮)
        private int owndepartmentid;                    //车辆所属部门编号

        private float weight;                           //整车满载质量
        private float prepareweight;                    //整车整备质量
        private float maximumload;                      //最大允许载质量
        private float tractionmass;                     //准牵引总质量
        private float innerdimensionofloadingplatform;  //货物装载平台内部长宽高

        private float taxesanddues;                     //车船使用税金额
        private float vehicleandvesselusagetax;         //车船使用费
        private float tollcharge;           //养路费金额

        private string licenseplatenumber;              //号牌

        private string companyaddress;                  //车辆作业部门单位地址
        private string vehiclemodel;                    //车辆型号
        private string motornumber;                     //发动机编号
        private string vehicleidentifycode;             //车辆识别代码

        private string remarks;                         //备注


        private DateTime registerdate;                  //车辆注册日期
        private DateTime issuecertificatedate;          //完成车辆检验日期
        private DateTime inspectionrecorddate;          //路运证发证日期

        private DateTime taxesandduesturnoverdate;      //交纳车船使用税日期
        private DateTime vehicleandvesselusagetaxturnoverdate;      //交纳车船使用费日期
        private DateTime tollchargeturnoverdate;        //交纳过路费日期

        /// <summary>
        /// Static, so one value is shared by every instance of this page in the process. Page_Load
        /// sets it to the requested row id, and _Modify_Click uses it only when ViewState holds no
        /// id.
        /// </summary>
        private static int id;

        
        //以下是新增项
        private string overallsizes;         //外廓尺寸（长、宽、高）
        private string vehiclepictureurl;         //车辆图片url
        /// <summary>
        /// Free-text permit, line code, other certificate, extra information and owner name. Each
        /// is saved as typed and quoted through EscapeSql.
        /// </summary>
        private string transportationpermit;
        private string linecodenames;
        private string othercertificateno;
        private string appendinfomation;
        private string ownusername;

        /// <summary>
        /// Survey dates for the permit, the line codes and the other certificate. As with the other
        /// dates, a blank box is saved as the time of the click.
        /// </summary>
        private DateTime transportationpermitsurveydate;
        private DateTime linecodenamessurveydate;
        private DateTime othercertificatenosurveydate;

        /// <summary>
        /// Registration certificate text, registration cost and owner department name. The cost is
        /// parsed with float.Parse and has no blank check, unlike the optional numbers.
        /// </summary>
        private string vehicleregistercertificate;
        private string owndepartmentname;
        private float vehicleregistercost;
        #endregion

        //转义SQL字符串中的单引号
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the text can sit inside a quoted SQL literal: a'b
            // becomes a''b and is written as 'a''b'. Only quotes are changed. The callers join
            // numbers and dates into the SQL directly, without this method. A null input returns
            // null, and string concatenation then treats it as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        protected void Page_Load(object sender, EventArgs e)
        {   //动态添加按钮
            // The controls are created on every request, postbacks included. A control added in
            // code must exist again when a postback is processed, or its Click event is not
            // raised. The fixed IDs set below let ASP.NET match the posted button to this new
            // instance.
            Button _Button = new Button();
            Label lblSpace = new Label();
            lblSpace.ID = "lblSpace";
            lblSpace.Text = "&nbsp;";
            // An HTML reset button works in the browser only. It restores the values the page was
            // rendered with, so in edit mode it returns the boxes to the loaded row rather than
            // clearing them.
            HtmlInputReset resetButton = new HtmlInputReset();
            resetButton.ID = "ResetForm";
            resetButton.Value="重置";

            // The action value is trimmed and lowercased before the comparison, so " Modi " also
            // selects edit mode; a missing or different value selects add mode. Only edit mode
            // changes the page title. The handler choice depends on action alone, while the row
            // loading below depends on id alone.
            if (!String.IsNullOrEmpty(Request.QueryString["action"]) && Request.QueryString["action"].Trim().ToLower() == "modi")//判断页面的角色，是修改还是新增
            {
                // The handler is attached before the button joins the control tree, so a posted
                // click is dispatched to _Modify_Click in the same request.
                _Button.Click += new EventHandler(_Modify_Click);
                _Button.ID = "_Modify";
                _Button.Text ="修改";
                this.Title = "修改车辆信息";
            }
            else
            {
                _Button.Click += new EventHandler(_Submit_Click);
                _Button.ID = "_Submit";
                _Button.Text = "保存";
            }
            // Order in the placeholder: save button, a non-breaking-space spacer, then the reset
            // button.
            this.PlaceHolder1.Controls.Add(_Button);
            this.PlaceHolder1.Controls.Add(lblSpace);
            this.PlaceHolder1.Controls.Add(resetButton);

            //从管理页面传过来的有号码参数“id",说明是修改而不是添加
            if (!IsPostBack && !String.IsNullOrEmpty(Request.QueryString["id"]))
            {

                // Runs only on the first GET. On postbacks the controls already hold the posted
                // values, and Page_Load runs before the click handler. Reloading here would
                // replace the user's edits before the handler reads them.
                id = Convert.ToInt32(Request.QueryString["id"]);
                // Kept in ViewState so the id survives the postback that carries the Modify click;
                // _Modify_Click reads it from here first.
                ViewState["id"] = id;

                // The id has already gone through Convert.ToInt32, so only its integer text is
                // joined into the WHERE clause. A non-numeric id throws before any SQL is built.
                // The list includes IsInUse and PKID, which no control shows.
                string strsql = "SELECT PKID, VehicleID, LicensePlateNumber, VehicleType, OwnUserID, CompanyAddress, VehicleModel, UserNature, MotorNumber, VehicleIdentifyCode, RegisterDate, IssueCertificateDate, SeatNumber, WheelHouseSeatNumber, Weight, PrepareWeight, MaximumLoad, TractionMass, InnerDimensionOfLoadingPlatform, [NumberOfSpringPiecesOfRear-axleSteelBoard], OverallSizes, InspectionRecordDate, TaxesAndDues, TaxesAndDuesTurnOverDate, VehicleAndVesselUsageTax, VehicleAndVesselUsageTaxTurnoverDate, TollCharge, TollChargeTurnOverDate, OwnDepartmentID, Remarks, TransportationPermit, TransportationPermitSurveyDate, LineCodenames, LineCodenamesSurveyDate, OtherCertificateNo, OtherCertificateNoSurveyDate, VehiclePictureUrl, AppendInfomation, IsInUse, OwnUserName, VehicleRegisterCertificate, VehicleRegisterCost, OwnDepartmentName FROM oaVehicleProfile1 WHERE PKID=" + id.ToString();

                // Takes the first table of the returned DataSet. Every read below uses Rows[0],
                // the row for this PKID.
                DataTable dataTable = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strsql).Tables[0];
                _LicensePlateNumber.Text = dataTable.Rows[0]["LicensePlateNumber"].ToString();
                // The stored VehicleType number is used as a list position, while the handlers
                // save SelectedValue. The round trip holds only when each item's value equals its
                // index; for example, a stored 2 selects the third item, which must carry the
                // value 2.
                _VehicleType.SelectedIndex = Convert.ToInt32(dataTable.Rows[0]["VehicleType"]);

                _VehicleRegisterCertificate.Text = dataTable.Rows[0]["VehicleRegisterCertificate"].ToString();
                _VehicleRegisterCost.Text = dataTable.Rows[0]["VehicleRegisterCost"].ToString();

                _ImageUrl.Value = dataTable.Rows[0]["VehiclePictureUrl"].ToString();
                // GetImageUrl turns the stored path into the image source for display. The
                // unmodified path stays in _ImageUrl for saving.
                imgIcon.Src = GetImageUrl(dataTable.Rows[0]["VehiclePictureUrl"].ToString());

                _OwnUserID.Value = dataTable.Rows[0]["OwnUserID"].ToString();
                // An OwnUserID of 0 means no linked user, so the free-text OwnUserName column is
                // shown. Any other id is resolved through Users.GetUserNameByUserID, and the
                // stored name is ignored. That resolved name is what a later save writes to
                // OwnUserName.
                if (dataTable.Rows[0]["OwnUserID"].ToString() == "0")
                {
                    _OwnUserName.Text = dataTable.Rows[0]["OwnUserName"].ToString();
                }
                else
                {
                    _OwnUserName.Text = Users.GetUserNameByUserID(Convert.ToInt32(dataTable.Rows[0]["OwnUserID"]));
                }
                // Both the department id (hidden) and the department name (text box) are restored,
                // because the handlers save each one separately.
                _OwnDepartmentID.Value = dataTable.Rows[0]["OwnDepartmentID"].ToString();
                _OwnDepartmentName.Text = dataTable.Rows[0]["OwnDepartmentName"].ToString();





                _VehicleModel.Text = dataTable.Rows[0]["VehicleModel"].ToString();
                // Follows the same position-for-value rule as VehicleType. The handlers read
                // _UserNature.Text, which for a DropDownList returns the selected value.
                _UserNature.SelectedIndex = Convert.ToInt32(dataTable.Rows[0]["UserNature"]);
                _MotorNumber.Text = dataTable.Rows[0]["MotorNumber"].ToString();
                _VehicleIdentifyCode.Text = dataTable.Rows[0]["VehicleIdentifyCode"].ToString();
                // The {0:yyyy-MM-dd} item writes a DateTime column as a four-digit year, then a
                // two-digit month and day. A NULL column arrives as DBNull, which has no date
                // format and prints as an empty string. The box is then blank, and a later save
                // turns it into the click time.
                _RegisterDate.Text = String.Format("{0:yyyy-MM-dd}", dataTable.Rows[0]["RegisterDate"]);

                _IssueCertificateDate.Text = String.Format("{0:yyyy-MM-dd}", dataTable.Rows[0]["IssueCertificateDate"]);

                // Numbers are shown with ToString under the current culture. int.Parse and
                // float.Parse read them back under the same culture when the form is saved.
                _SeatNumber.Text = dataTable.Rows[0]["SeatNumber"].ToString();
                _WheelHouseSeatNumber.Text = dataTable.Rows[0]["WheelHouseSeatNumber"].ToString();
                _Weight.Text = dataTable.Rows[0]["Weight"].ToString();
                _PrepareWeight.Text = dataTable.Rows[0]["PrepareWeight"].ToString();
                _MaximumLoad.Text = dataTable.Rows[0]["MaximumLoad"].ToString();
                _TractionMass.Text = dataTable.Rows[0]["TractionMass"].ToString();
                _InnerDimensionOfLoadingPlatform.Text = dataTable.Rows[0]["InnerDimensionOfLoadingPlatform"].ToString();
                // The column name contains a hyphen. The SQL wraps it in brackets, while the
                // DataRow lookup uses the plain name.
                _NumberOfSpringPiecesOfRear_axleSteelBoard.Text = dataTable.Rows[0]["NumberOfSpringPiecesOfRear-axleSteelBoard"].ToString();
                _OverallSizes.Text = dataTable.Rows[0]["OverallSizes"].ToString();
                _InspectionRecordDate.Text = String.Format("{0:yyyy-MM-dd}", dataTable.Rows[0]["InspectionRecordDate"]);

                _TaxesAndDues.Text = dataTable.Rows[0]["TaxesAndDues"].ToString();
                _TaxesAndDuesTurnOverDate.Text = String.Format("{0:yyyy-MM-dd}", dataTable.Rows[0]["TaxesAndDuesTurnOverDate"]);
                _VehicleAndVesselUsageTax.Text = dataTable.Rows[0]["VehicleAndVesselUsageTax"].ToString();
                _VehicleAndVesselUsageTaxTurnoverDate.Text = String.Format("{0:yyyy-MM-dd}", dataTable.Rows[0]["VehicleAndVesselUsageTaxTurnoverDate"]);
                _TollCharge.Text = dataTable.Rows[0]["TollCharge"].ToString();
                _TollChargeTurnOverDate.Text = String.Format("{0:yyyy-MM-dd}", dataTable.Rows[0]["TollChargeTurnOverDate"]);


                _CompanyAddress.Text = dataTable.Rows[0]["CompanyAddress"].ToString();
                _TransportationPermit.Text = dataTable.Rows[0]["TransportationPermit"].ToString();
                _TransportationPermitSurveyDate.Text = String.Format("{0:yyyy-MM-dd}", dataTable.Rows[0]["TransportationPermitSurveyDate"]);
                _LineCodenames.Text = dataTable.Rows[0]["LineCodenames"].ToString();
                _LineCodenamesSurveyDate.Text = String.Format("{0:yyyy-MM-dd}", dataTable.Rows[0]["LineCodenamesSurveyDate"]);
                _OtherCertificateNo.Text = dataTable.Rows[0]["OtherCertificateNo"].ToString();
                _OtherCertificateNoSurveyDate.Text = String.Format("{0:yyyy-MM-dd}", dataTable.Rows[0]["OtherCertificateNoSurveyDate"]);
                _AppendInfomation.Text = dataTable.Rows[0]["AppendInfomation"].ToString();
                // All the controls have been filled from the row, and nothing after this reads the
                // table.
                dataTable.Dispose();
            }
        }

        //新增车辆
        protected void _Submit_Click(object sender, EventArgs e)
        {
            // Inserts a new row built from the form. dt is taken once, so every blank date in one
            // submission gets the same timestamp. A FormatException from int.Parse, float.Parse,
            // DateTime.Parse or Convert.ToInt32 stops the method before the insert and shows the
            // number alert. Any other exception shows the generic alert.
            DateTime dt = DateTime.Now;
            try
            {
                //由于新建车辆没有页面数据显示的编号、类型参数，所以在些赋值
                vehicleid = 0;
                // VehicleID is always written as 0. PKID is not in the insert's column list, so
                // the database supplies the value that later edits use to find the row. int.Parse
                // on SelectedValue throws FormatException if the chosen item's value is not an
                // integer.
                vehicletype = int.Parse(_VehicleType.SelectedValue);

                //号牌
                licenseplatenumber = this._LicensePlateNumber.Text;
                vehicleregistercertificate = this._VehicleRegisterCertificate.Text;
                // There is no blank check here. An empty cost box throws FormatException and the
                // insert does not happen, unlike the optional numbers below, which fall back to 0.
                vehicleregistercost = float.Parse(this._VehicleRegisterCost.Text);
                //所属车辆部门地址、型号、发动机编号、车辆识别代码
                ownuserid = Convert.ToInt32(_OwnUserID.Value);
                // An empty or non-numeric owner id throws FormatException. A value of 0 is
                // accepted and matches the no-linked-user case that Page_Load shows from the
                // free-text name.
                companyaddress = this._CompanyAddress.Text;
                vehiclemodel = this._VehicleModel.Text;
                //使用性质
                if (this._UserNature.Text.Trim() == "")
                {
                    // A blank box is stored as 0. Every optional number below follows the same
                    // pattern: blank gives 0, and text that fails to parse throws FormatException,
                    // which skips the insert.
                    usernature = 0;
                }
                else
                {
                    usernature = int.Parse(this._UserNature.Text);
                }
                motornumber = this._MotorNumber.Text;
                vehicleidentifycode = this._VehicleIdentifyCode.Text;

                //车辆注册日期
                if (this._RegisterDate.Text.Trim() == "")
                {
                    // A blank box gives dt, the time of this click. Filled text goes through
                    // DateTime.Parse under the current culture, so the year-month-day text that
                    // Page_Load writes parses back to the same day at midnight.
                    registerdate = dt;
                }
                else
                {
                    registerdate = DateTime.Parse(this._RegisterDate.Text);
                }

                //车辆验收完成日期
                if (this._IssueCertificateDate.Text.Trim() == "")
                {
                    issuecertificatedate = dt;
                }
                else
                {
                    issuecertificatedate = DateTime.Parse(this._IssueCertificateDate.Text);
                }
                //载客定员
                if (this._SeatNumber.Text.Trim() == "")
                {
                    seatnumber = 0;
                }
                else
                {
                    // int.Parse rejects decimals and any separators the culture does not allow, so
                    // "5.0" throws FormatException, while "5" stores 5.
                    seatnumber = int.Parse(this._SeatNumber.Text);
                }
                //车轮轴座数
                if (this._WheelHouseSeatNumber.Text.Trim() == "")
                {
                    wheelhouseseatnumber = 0;
                }
                else
                {
                    wheelhouseseatnumber = int.Parse(this._WheelHouseSeatNumber.Text);
                }
                //整车满载质量
                if (this._Weight.Text.Trim() == "")
                {
                    weight = 0;
                }
                else
                {
                    // float.Parse follows the current culture's decimal separator, so the same
                    // text can parse differently on a server with another culture.
                    weight = float.Parse(this._Weight.Text);
                }
                //整车整备质量
                if (this._PrepareWeight.Text.Trim() == "")
                {
                    prepareweight = 0;
                }
                else
                {
                    prepareweight = float.Parse(this._PrepareWeight.Text);
                }
                //最大允许载质量
                if (this._MaximumLoad.Text.Trim() == "")
                {
                    maximumload = 0;
                }
                else
                {
                    maximumload = float.Parse(this._MaximumLoad.Text);
                }
                //准牵引总质量
                if (this._TractionMass.Text.Trim() == "")
                {
                    tractionmass = 0;
                }
                else
                {
                    tractionmass = float.Parse(this._TractionMass.Text);
                }
                //货厢装载平台内部长宽高
                if (this._InnerDimensionOfLoadingPlatform.Text.Trim() == "")
                {
                    innerdimensionofloadingplatform = 0;
                }
                else
                {
                    // The value is held as a single float, so the box must contain one number.
                    // Text such as three dimensions joined by "x" throws FormatException.
                    innerdimensionofloadingplatform = float.Parse(this._InnerDimensionOfLoadingPlatform.Text);
                }
                //钢板弹簧片数（后轮）
                if (this._NumberOfSpringPiecesOfRear_axleSteelBoard.Text.Trim() == "")
                {
                    numberofspringpiecesofrear = 0;
                }
                else
                {
                    numberofspringpiecesofrear = int.Parse(this._NumberOfSpringPiecesOfRear_axleSteelBoard.Text);
                }
                //外廓尺寸
                overallsizes = this._OverallSizes.Text;
                //顺路运证发证日期
                if (this._InspectionRecordDate.Text.Trim() == "")
                {
                    // Same blank-to-dt rule as the other dates. This timestamp equals the other
                    // blank dates of this click, because all of them use the same dt.
                    inspectionrecorddate = dt;
                }
                else
                {
                    inspectionrecorddate = DateTime.Parse(this._InspectionRecordDate.Text);
                }
                //车船使用税
                if (this._TaxesAndDues.Text.Trim() == "")
                {
                    taxesanddues = 0;
                }
                else
                {
                    taxesanddues = float.Parse(this._TaxesAndDues.Text);
                }
                //车船使用税交纳日期
                if (this._TaxesAndDuesTurnOverDate.Text.Trim() == "")
                {
                    // The tax, usage-fee and toll dates each follow the blank-to-dt rule
                    // independently of their amounts. A filled amount with a blank date saves the
                    // click time as the date.
                    taxesandduesturnoverdate = dt;
                }
                else
                {
                    taxesandduesturnoverdate = DateTime.Parse(this._TaxesAndDuesTurnOverDate.Text);
                }
                //车船使用费
                if (this._VehicleAndVesselUsageTax.Text.Trim() == "")
                {
                    vehicleandvesselusagetax = 0;
                }
                else
                {
                    vehicleandvesselusagetax = float.Parse(this._VehicleAndVesselUsageTax.Text);
                }
                //车船使用费
                if (this._VehicleAndVesselUsageTaxTurnoverDate.Text.Trim() == "")
                {
                    vehicleandvesselusagetaxturnoverdate = dt;
                }
                else
                {
                    vehicleandvesselusagetaxturnoverdate = DateTime.Parse(this._VehicleAndVesselUsageTaxTurnoverDate.Text);
                }
                //养路费
                if (this._TollCharge.Text.Trim() == "")
                {
                    tollcharge = 0;
                }
                else
                {
                    tollcharge = float.Parse(this._TollCharge.Text);
                }
                //养路费
                if (this._TollChargeTurnOverDate.Text.Trim() == "")
                {
                    tollchargeturnoverdate = dt;
                }
                else
                {
                    tollchargeturnoverdate = DateTime.Parse(this._TollChargeTurnOverDate.Text);
                }
                //所属部门
                owndepartmentid = int.Parse(_OwnDepartmentID.Value);
                // The department name is saved as typed, next to the id parsed just above. That id
                // has no blank check, so an empty hidden value has already thrown FormatException.
                owndepartmentname =this._OwnDepartmentName.Text;
                //备注
                remarks = "";

                // Remarks was set to empty just above because no box feeds it. The picture path is
                // taken from the hidden field as it stands, unchanged from the loaded value unless
                // the form altered it.
                vehiclepictureurl =_ImageUrl.Value;
                transportationpermit = _TransportationPermit.Text;
                if (this._TransportationPermitSurveyDate.Text.Trim() == "")
                {
                    transportationpermitsurveydate = dt;
                }
                else
                {
                    transportationpermitsurveydate = DateTime.Parse(this._TransportationPermitSurveyDate.Text);
                }
                linecodenames = _LineCodenames.Text;
                if (this._LineCodenamesSurveyDate.Text.Trim() == "")
                {
                    linecodenamessurveydate = dt;
                }
                else
                {
                    linecodenamessurveydate = DateTime.Parse(this._LineCodenamesSurveyDate.Text);
                }
                othercertificateno = _OtherCertificateNo.Text;
                if (this._OtherCertificateNoSurveyDate.Text.Trim() == "")
                {
                    othercertificatenosurveydate = dt;
                }
                else
                {
                    othercertificatenosurveydate = DateTime.Parse(this._OtherCertificateNoSurveyDate.Text);
                }
                // The extra information and owner name are saved as typed. The owner name is
                // written even when a linked user id is set, so the row keeps both.
                appendinfomation = _AppendInfomation.Text;
                ownusername = this._OwnUserName.Text;
                // Strings are quoted and passed through EscapeSql. Numbers go in unquoted, and
                // dates go in quoted; both use their default ToString under the current culture,
                // which the database must be able to read. The column list and the value list each
                // have 41 entries, matched by position, so any added column needs its value at the
                // same place.
                String sql =
                    "INSERT INTO oaVehicleProfile1 (" +
                    "VehicleID, LicensePlateNumber, VehicleType, OwnUserID, CompanyAddress, VehicleModel, UserNature, " +
                    "MotorNumber, VehicleIdentifyCode, RegisterDate, IssueCertificateDate, SeatNumber, WheelHouseSeatNumber, " +
                    "Weight, PrepareWeight, MaximumLoad, TractionMass, InnerDimensionOfLoadingPlatform, " +
                    "[NumberOfSpringPiecesOfRear-axleSteelBoard], OverallSizes, InspectionRecordDate, TaxesAndDues, " +
                    "TaxesAndDuesTurnOverDate, VehicleAndVesselUsageTax, VehicleAndVesselUsageTaxTurnoverDate, " +
                    "TollCharge, TollChargeTurnOverDate, OwnDepartmentID, Remarks," +
                    "VehiclePictureUrl,TransportationPermit,TransportationPermitSurveyDate, LineCodenames,LineCodenamesSurveyDate,OtherCertificateNo,OtherCertificateNoSurveyDate,AppendInfomation,OwnUserName,VehicleRegisterCertificate,VehicleRegisterCost,OwnDepartmentName" +
                    ")" +
                    " VALUES (" +
                    vehicleid + ",'" + EscapeSql(licenseplatenumber) + "'," + vehicletype + "," + ownuserid + ",'" + EscapeSql(companyaddress) + "','" + EscapeSql(vehiclemodel) + "'," + usernature + ",'" +
                    EscapeSql(motornumber) + "','" + EscapeSql(vehicleidentifycode) + "','" + registerdate + "','" + issuecertificatedate + "'," + seatnumber + "," + wheelhouseseatnumber + "," +
                    weight + "," + prepareweight + "," + maximumload + "," + tractionmass + "," + innerdimensionofloadingplatform + "," +
                    numberofspringpiecesofrear + ",'" + EscapeSql(overallsizes) + "','" + inspectionrecorddate + "'," + taxesanddues + ",'" + taxesandduesturnoverdate + "'," +
                    vehicleandvesselusagetax + ",'" + vehicleandvesselusagetaxturnoverdate + "'," + tollcharge + ",'" + tollchargeturnoverdate + "'," + owndepartmentid + ",'" + EscapeSql(remarks) + "',"
                    + "'" + EscapeSql(vehiclepictureurl) + "','" + EscapeSql(transportationpermit) + "','" + transportationpermitsurveydate + "','" + EscapeSql(linecodenames) + "','" + linecodenamessurveydate + "','" + EscapeSql(othercertificateno) + "','" + othercertificatenosurveydate + "','" + EscapeSql(appendinfomation) + "','" +
                    EscapeSql(ownusername) + "','"+EscapeSql(vehicleregistercertificate)+"',"+this.vehicleregistercost+",'"+EscapeSql(this.owndepartmentname)+"'" + ")";
                // Runs the insert. The success script below is registered only if this call
                // returns without throwing.
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql);
                // Registers a startup script under the key AlertMessage; in the browser it shows
                // the success alert and then opens ManageVehicleProfile.aspx.
                this.RunJs("AlertMessage", "alert('车辆资料添加成功！');window.location.href='ManageVehicleProfile.aspx';");

            }
            catch (FormatException)
            {
                // Reached by any parse failure above, including a malformed date or an empty owner
                // or department id, not only a mistyped number. No row has been written.
                RunJs("ErrorMsg", "alert('请在有标注的位置填写数字');");
            }
            catch (Exception)
            {
                // Any other failure, such as a database error raised by ExecuteNonQuery, shows the
                // generic alert with no detail. The more specific FormatException handler above
                // must come first for its message to appear.
                RunJs("ErrorMsg", "alert('发生错误');");
            }
        }


        //修改车辆
        protected void _Modify_Click(object sender, EventArgs e)
        {

            // Reads every box with the same blank and parse rules as _Submit_Click, then writes an
            // UPDATE for the row whose PKID Page_Load loaded. The two handlers share no helper, so
            // a change to how a field is read needs to be made in both to keep add and edit
            // consistent.
            DateTime dt = DateTime.Now;
            try
            {
                //由于添加车辆没有页面数据显示的编号、类型参数，所以在些赋值
             
                vehicleid = 0;
                // VehicleID is reset to 0 on every update too, so any other VehicleID stored on
                // the row is replaced.
                vehicletype = int.Parse(_VehicleType.SelectedValue);

                //号牌
                licenseplatenumber = this._LicensePlateNumber.Text;
                vehicleregistercertificate=this._VehicleRegisterCertificate.Text;
                // As in the add handler, an empty cost box throws FormatException and the update
                // does not happen.
                vehicleregistercost=float.Parse(this._VehicleRegisterCost.Text);
                //所属车辆部门地址、型号、发动机编号、车辆识别代码
                ownuserid = Convert.ToInt32(_OwnUserID.Value);
                companyaddress = this._CompanyAddress.Text;
                vehiclemodel = this._VehicleModel.Text;
                //使用性质
                if (this._UserNature.Text.Trim() == "")
                {
                    usernature = 0;
                }
                else
                {
                    usernature = int.Parse(this._UserNature.Text);
                }
                motornumber = this._MotorNumber.Text;
                vehicleidentifycode = this._VehicleIdentifyCode.Text;
                
                //车辆注册日期
                if (this._RegisterDate.Text.Trim() == "")
                {
                    // Every date column is rewritten by the UPDATE, so a date box cleared during
                    // editing saves the click time rather than keeping the old date.
                    registerdate = dt;
                }
                else
                {
                    registerdate = DateTime.Parse(this._RegisterDate.Text);
                }

                //车辆验收完成日期
                if (this._IssueCertificateDate.Text.Trim() == "")
                {
                    issuecertificatedate = dt;
                }
                else
                {
                    issuecertificatedate = DateTime.Parse(this._IssueCertificateDate.Text);
                }
                //载客定员
                if (this._SeatNumber.Text.Trim() == "")
                {
                    seatnumber = 0;
                }
                else
                {
                    seatnumber = int.Parse(this._SeatNumber.Text);
                }
                //车轮轴座数
                if (this._WheelHouseSeatNumber.Text.Trim() == "")
                {
                    wheelhouseseatnumber = 0;
                }
                else
                {
                    wheelhouseseatnumber = int.Parse(this._WheelHouseSeatNumber.Text);
                }
                //整车满载质量
                if (this._Weight.Text.Trim() == "")
                {
                    // Clearing a numeric box during editing saves 0 over the stored value, since
                    // every numeric column is also rewritten.
                    weight = 0;
                }
                else
                {
                    weight = float.Parse(this._Weight.Text);
                }
                //整车整备质量
                if (this._PrepareWeight.Text.Trim() == "")
                {
                    prepareweight = 0;
                }
                else
                {
                    prepareweight = float.Parse(this._PrepareWeight.Text);
                }
                //最大允许载质量
                if (this._MaximumLoad.Text.Trim() == "")
                {
                    maximumload = 0;
                }
                else
                {
                    maximumload = float.Parse(this._MaximumLoad.Text);
                }
                //准牵引总质量
                if (this._TractionMass.Text.Trim() == "")
                {
                    tractionmass = 0;
                }
                else
                {
                    tractionmass = float.Parse(this._TractionMass.Text);
                }
                //货厢装载平台内部长宽高
                if (this._InnerDimensionOfLoadingPlatform.Text.Trim() == "")
                {
                    innerdimensionofloadingplatform = 0;
                }
                else
                {
                    innerdimensionofloadingplatform = float.Parse(this._InnerDimensionOfLoadingPlatform.Text);
                }
                //钢板弹簧片数（后轮）
                if (this._NumberOfSpringPiecesOfRear_axleSteelBoard.Text.Trim() == "")
                {
                    numberofspringpiecesofrear = 0;
                }
                else
                {
                    numberofspringpiecesofrear = int.Parse(this._NumberOfSpringPiecesOfRear_axleSteelBoard.Text);
                }
                //外廓尺寸
                overallsizes = this._OverallSizes.Text;
                //顺路运证发证日期
                if (this._InspectionRecordDate.Text.Trim() == "")
                {
                    inspectionrecorddate = dt;
                }
                else
                {
                    inspectionrecorddate = DateTime.Parse(this._InspectionRecordDate.Text);
                }
                //车船使用税
                if (this._TaxesAndDues.Text.Trim() == "")
                {
                    taxesanddues = 0;
                }
                else
                {
                    taxesanddues = float.Parse(this._TaxesAndDues.Text);
                }
                //车船使用税交纳日期
                if (this._TaxesAndDuesTurnOverDate.Text.Trim() == "")
                {
                    taxesandduesturnoverdate = dt;
                }
                else
                {
                    taxesandduesturnoverdate = DateTime.Parse(this._TaxesAndDuesTurnOverDate.Text);
                }
                //车船使用费
                if (this._VehicleAndVesselUsageTax.Text.Trim() == "")
                {
                    vehicleandvesselusagetax = 0;
                }
                else
                {
                    vehicleandvesselusagetax = float.Parse(this._VehicleAndVesselUsageTax.Text);
                }
                //车船使用费
                if (this._VehicleAndVesselUsageTaxTurnoverDate.Text.Trim() == "")
                {
                    vehicleandvesselusagetaxturnoverdate = dt;
                }
                else
                {
                    vehicleandvesselusagetaxturnoverdate = DateTime.Parse(this._VehicleAndVesselUsageTaxTurnoverDate.Text);
                }
                //养路费
                if (this._TollCharge.Text.Trim() == "")
                {
                    tollcharge = 0;
                }
                else
                {
                    tollcharge = float.Parse(this._TollCharge.Text);
                }
                //养路费
                if (this._TollChargeTurnOverDate.Text.Trim() == "")
                {
                    tollchargeturnoverdate = dt;
                }
                else
                {
                    tollchargeturnoverdate = DateTime.Parse(this._TollChargeTurnOverDate.Text);
                }
                //所属部门
                owndepartmentid = int.Parse(_OwnDepartmentID.Value);
                owndepartmentname = this._OwnDepartmentName.Text;
                //备注
                remarks = "";
                // Remarks was set to empty just above and is included in the UPDATE. Whatever
                // Remarks the row held is replaced by an empty string on each edit.
                vehiclepictureurl = _ImageUrl.Value;
                transportationpermit = _TransportationPermit.Text;
                if (this._TransportationPermitSurveyDate.Text.Trim() == "")
                {
                    transportationpermitsurveydate = dt;
                }
                else
                {
                    transportationpermitsurveydate = DateTime.Parse(this._TransportationPermitSurveyDate.Text);
                }
                linecodenames = _LineCodenames.Text;
                if (this._LineCodenamesSurveyDate.Text.Trim() == "")
                {
                    linecodenamessurveydate = dt;
                }
                else
                {
                    linecodenamessurveydate = DateTime.Parse(this._LineCodenamesSurveyDate.Text);
                }
                othercertificateno = _OtherCertificateNo.Text;
                if (this._OtherCertificateNoSurveyDate.Text.Trim() == "")
                {
                    othercertificatenosurveydate = dt;
                }
                else
                {
                    othercertificatenosurveydate = DateTime.Parse(this._OtherCertificateNoSurveyDate.Text);
                }
                appendinfomation = _AppendInfomation.Text;
                ownusername = this._OwnUserName.Text;
                //当前页面所修改的车辆编号
                int pkid = ViewState["id"] != null ? (int)ViewState["id"] : id;
                // pkid (declared just above) prefers the ViewState copy set on the first GET. When
                // ViewState has no id, for example when the page was opened without an id query
                // value, it falls back to the static id, which holds the last id any request of
                // this page loaded. The UPDATE sets 41 columns; PKID and IsInUse are not among
                // them and keep their values.
                String sql =
                      "UPDATE oaVehicleProfile1 " +
                    "SET VehicleID =" + vehicleid + ", " +
                        "LicensePlateNumber ='" + EscapeSql(licenseplatenumber) + "', " +
                        "VehicleType =" + vehicletype + ", " +
                        "OwnUserID =" + ownuserid + ", " +
                        "CompanyAddress ='" + EscapeSql(companyaddress) + "', " +
                        "VehicleModel ='" + EscapeSql(vehiclemodel) + "', " +
                        "UserNature =" + usernature + ", " +
                        "MotorNumber ='" + EscapeSql(motornumber) + "', " +
                        "VehicleIdentifyCode ='" + EscapeSql(vehicleidentifycode) + "', " +
                        "RegisterDate ='" + registerdate + "', " +
                        "SeatNumber =" + seatnumber + ", " +
                        "WheelHouseSeatNumber =" + wheelhouseseatnumber + ", " +
                        "Weight =" + weight + ", " +
                        "PrepareWeight =" + prepareweight + ", " +
                        "MaximumLoad =" + maximumload + ", " +
                        "TractionMass =" + tractionmass + ", " +
                        "IssueCertificateDate ='" + issuecertificatedate + "', " +
                        "InnerDimensionOfLoadingPlatform =" + innerdimensionofloadingplatform + ", " +
                        "[NumberOfSpringPiecesOfRear-axleSteelBoard] =" + numberofspringpiecesofrear + ", " +
                        "OverallSizes ='" + EscapeSql(overallsizes) + "', " +
                        "InspectionRecordDate ='" + inspectionrecorddate + "', " +
                        "TaxesAndDues =" + taxesanddues + ", " +
                        "VehicleAndVesselUsageTax =" + vehicleandvesselusagetax + ", " +
                        "TaxesAndDuesTurnOverDate ='" + taxesandduesturnoverdate + "', " +
                        "VehicleAndVesselUsageTaxTurnoverDate ='" + vehicleandvesselusagetaxturnoverdate + "', " +
                        "TollCharge =" + tollcharge + ", " +
                        "TollChargeTurnOverDate ='" + tollchargeturnoverdate + "', " +
                        "OwnDepartmentID =" + owndepartmentid + ", " +
                        "Remarks ='" + EscapeSql(remarks) + "', " +
                        "VehiclePictureUrl='" + EscapeSql(vehiclepictureurl) + "', " +
                        "TransportationPermit ='" + EscapeSql(transportationpermit) + "', " +
                        "TransportationPermitSurveyDate ='" + transportationpermitsurveydate + "', " +
                        "LineCodenames ='" + EscapeSql(linecodenames) + "', " +
                        "LineCodenamesSurveyDate ='" + linecodenamessurveydate + "', " +
                        "OtherCertificateNo ='" + EscapeSql(othercertificateno) + "', " +
                        "OtherCertificateNoSurveyDate ='" + othercertificatenosurveydate + "', " +
                        "AppendInfomation ='" + EscapeSql(appendinfomation) + "', " +
                        "OwnUserName='" + EscapeSql(ownusername) + "', " +
                        "VehicleRegisterCertificate='"+EscapeSql(vehicleregistercertificate)+"', "+
                        "VehicleRegisterCost="+vehicleregistercost+", "+
                        "OwnDepartmentName='"+EscapeSql(owndepartmentname)+"' "+
                    "WHERE PKID=" + pkid;
                // The affected-row count is not checked, so a PKID that matches no row changes
                // nothing and still reaches the success message. That message goes through the
                // master page's RunJs, which requires Master to be ZenviViaWeb. The cast runs
                // after the update, so a failed cast would show the generic alert even though the
                // row was already written.
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, sql);

                ((ZenviViaWeb)Master).RunJs("alert('车辆信息修改成功！');window.location.href='ManageVehicleProfile.aspx';");

            }

            catch (FormatException)
            {
                // Reached by any parse failure, including dates and the hidden ids. The UPDATE has
                // not run, and the boxes keep the user's posted values for correction.
                RunJs("ErrorMsg", "alert('请在有标注的位置填写数字');");
            }
            catch (Exception)
            {
                // Database or other failures show the generic alert. The form keeps its posted
                // values, and the same pkid rules apply on the next click.
                RunJs("ErrorMsg", "alert('发生错误');");
            }
        }
    }

}
