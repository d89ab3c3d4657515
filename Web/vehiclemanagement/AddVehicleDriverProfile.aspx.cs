/*
 * Adds or edits one driver record in the oaVehicleDriver1 table. On every request, Page_Load puts
 * a save button, or a modify button when action is modi, beside a reset button in PlaceHolder1. On
 * a first load with an id, it keeps that id in ViewState and fills the form from the matching row.
 * Each click handler copies the form into the page's private fields, replacing blank dates with
 * the current time, and GetDriverParameters turns those fields into parameters for an INSERT, or
 * for an UPDATE keyed by the stored id. Outcomes reach the user as JavaScript alerts sent through
 * RunJs.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZenviVia.Data;
using System.Data;
using System.Data.SqlClient;

namespace ZenviVia.Web.vehiclemanagement
{
    public partial class AddVehicleDriverProfile : BasePage
    {
        /// <summary>
        /// Scratch fields that a click handler fills from the form just before GetDriverParameters
        /// reads them; as plain fields they start empty on each request. Neither handler sets
        /// allowvehiclemodel, so it is always sent as 0, while the form's vehicle-type text travels
        /// in allowvehiclemodel1.
        /// </summary>
        private int driverid, allowvehiclemodel;
        private string name, licenseid, sex, address, nativeplace; 
        private string contactphone, mobilephone, remark, iconurl,allowvehiclemodel1;
        private DateTime birthdate, validperiod, collectioncarddate, annualverificationdate;
        /// <summary>
        /// Kept in ViewState so the PKID read on the first load is still there on the modify
        /// postback; Convert.ToInt32 turns a missing entry into 0.
        /// </summary>
        private int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }
        private int  aptitudelevel, guarantorid, guarantorsex;
        private string  credentialno, guarantorname, guarantornativeplace,guarantorphone,notebook;
        private DateTime  validityperiod,surveydate;
        private string filenumber;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The buttons are built on every request, postbacks included, because a dynamically
            // added button raises Click only if it is recreated with the same ID before postback
            // events are handled.
            Button btnButton = new Button();                // 按钮
            Label lblSpace = new Label();                     // 空格
            lblSpace.ID = "lblSpace"; lblSpace.Text = "&nbsp;";
            // A client-side reset input, which restores the form in the browser without a round
            // trip to the server.
            HtmlInputReset btnReset = new HtmlInputReset(); btnReset.ID = "ResetForm";    // 重置按钮
            btnReset.Value = "重置";

            // The action value is trimmed and lower-cased first, so for example " MODI " also
            // selects the modify button; any other or missing value selects save.
            if (!string.IsNullOrEmpty(Request.QueryString["action"]) && Request.QueryString["action"].Trim().ToLower() == "modi")
            {
                btnButton.Click += new EventHandler(_Modify_Click);
                btnButton.ID = "_Modify";
                btnButton.Text = "修改";
                this.Title = "修改驾驶员信息";
            }
            else
            {
                btnButton.Click += new EventHandler(_Submit_Click);
                btnButton.ID = "_Submit";
                btnButton.Text = "保存";
            }
            PlaceHolder1.Controls.Add(btnButton);
            PlaceHolder1.Controls.Add(lblSpace);
            PlaceHolder1.Controls.Add(btnReset);

                // Filling runs only on the first GET that carries an id; on postbacks the controls
                // already hold the posted values, and refilling them would overwrite the user's
                // edits.
                if (!this.IsPostBack && (!string.IsNullOrEmpty(Request.QueryString["id"])))
                {
                    // Convert.ToInt32 throws on non-numeric text before the try block is reached,
                    // and the resulting integer is what gets concatenated into the query.
                    id = Convert.ToInt32(Request.QueryString["id"]);
                    string sqlStr = "SELECT PKID, DriverID, Name, LicenseID, Sex, BirthDate, Address, AllowVehicleModel, "
                                  + "                      ValidPeriod, CollectionCardDate, AnnualVerificationDate, NativePlace, "
                                  + "                      ContactPhone, MobilePhone, Remark, IconUrl, CredentialNO, AptitudeLevel, "
                                  + "                      ValidityPeriod, SurveyDate, GuarantorID, GuarantorName, GuarantorSex, "
                                  + "                      GuarantorNativePlace, GuarantorPhone, Notebook,IconUrl CredentialNO, "
                                  + "                      AptitudeLevel, ValidityPeriod, SurveyDate, GuarantorID, GuarantorName, "
                                  + "                      GuarantorSex, GuarantorNativePlace, GuarantorPhone, Notebook,AllowVehicleModel1,FileNumber "
                                  + "FROM         oaVehicleDriver1 "
                                  + "WHERE     (PKID = " + id + ")";
                    try
                    {
                        // Rows[0] needs the PKID to exist; with no matching row, the indexer
                        // throws and the general catch shows an error alert.
                        DataTable myDb = SqlHelper.ExecuteDataset(Role.SystemConfig.ConnectionString, CommandType.Text, sqlStr).Tables[0];
                // _UserID and _GuarantorID are hidden inputs whose values the save handlers later
                // parse back as integers.
                _UserID.Value = myDb.Rows[0]["DriverID"].ToString();
                _UserName.Text = myDb.Rows[0]["Name"].ToString();        // 名称
                _LicenseID.Text = myDb.Rows[0]["LicenseID"].ToString();  //车牌号
                        // imgIcon shows GetImageUrl's result for the stored path, while the raw
                        // IconUrl goes into the hidden _ImageUrl, which both save handlers send
                        // back as @IconUrl.
                        imgIcon.Src = GetImageUrl(myDb.Rows[0]["IconUrl"].ToString());
                _ImageUrl.Value = myDb.Rows[0]["IconUrl"].ToString();      //图片地址
                _Sex.SelectedValue = myDb.Rows[0]["Sex"].ToString();  // 性别
                        // The yyyy-MM-dd format drops the time part, and a NULL column formats as
                        // an empty string, which a later save turns into the current time.
                        _BirthDate.Text = string.Format("{0:yyyy-MM-dd}",myDb.Rows[0]["BirthDate"]);  //出生日期
                _Address.Text = myDb.Rows[0]["Address"].ToString();   //家庭住址
                        _FileNumber.Text = myDb.Rows[0]["FileNumber"].ToString();   //档案编号
                // The stored AllowVehicleModel1 text is trimmed before display; the
                // AllowVehicleModel column fetched alongside it is not copied to any control here.
                _AllowVehicleModel2.Text = myDb.Rows[0]["AllowVehicleModel1"].ToString().Trim(); //允许驾驶车型
                        _ValidPeriod.Text = string.Format("{0:yyyy-MM-dd}",myDb.Rows[0]["ValidPeriod"]);  //有效日期
                        _CollectionCardDate.Text = string.Format("{0:yyyy-MM-dd}", myDb.Rows[0]["CollectionCardDate"]);  //初领日期
                        _AnnualVerificationDate.Text = string.Format("{0:yyyy-MM-dd}", myDb.Rows[0]["AnnualVerificationDate"]); //下次年审日期
                _NativePlace.Text = myDb.Rows[0]["NativePlace"].ToString();  //籍贯
                _ContactPhone.Text = myDb.Rows[0]["ContactPhone"].ToString();  //私人固定联系电话
                _MobilePhone.Text = myDb.Rows[0]["MobilePhone"].ToString();  //手机号码
                _Remark.Text = myDb.Rows[0]["Remark"].ToString();   //备注
                _CredentialNO.Text = myDb.Rows[0]["CredentialNO"].ToString();  //从业资格证号
                // AptitudeLevel and GuarantorSex go into drop-downs whose selected values the save
                // handlers parse as integers, so those items' values need to be numeric.
                _AptitudeLevel.SelectedValue = myDb.Rows[0]["AptitudeLevel"].ToString();  //从业资格证等级
                        _ValidityPeriod.Text = string.Format("{0:yyyy-MM-dd}", myDb.Rows[0]["ValidityPeriod"]);  //有效期
                        _SurveyDate.Text = string.Format("{0:yyyy-MM-dd}", myDb.Rows[0]["SurveyDate"]);  //检查日期
                _GuarantorID.Value = myDb.Rows[0]["GuarantorID"].ToString();  //担保人身份证
                _GuarantorName.Text = myDb.Rows[0]["GuarantorName"].ToString();  //担保人姓名
                _GuarantorSex.SelectedValue = myDb.Rows[0]["GuarantorSex"].ToString();  //担保人性别
                _GuarantorNativePlace.Text = myDb.Rows[0]["GuarantorNativePlace"].ToString(); //担保人籍贯
                _GuarantorPhone.Text = myDb.Rows[0]["GuarantorPhone"].ToString();  //担保人联系方式
                _Notebook.Text = myDb.Rows[0]["Notebook"].ToString(); //经办人
                        myDb.Dispose();
                    }
                    catch (FormatException)
                    {
                        // A failure ends the fill and appears as a browser alert instead of an
                        // error page, leaving in place the fields already set before it.
                        RunJs("ErrorMsg", "alert('请在有标注的位置填写数字');");
                    }
                    catch (Exception)
                    {
                        // Any other failure, such as a missing row, gets the general error alert.
                        RunJs("ErrorMsg", "alert('发生错误');");
                    }
                }
            
        }

        private SqlParameter[] GetDriverParameters()
        {
            return new SqlParameter[]
            {
                new SqlParameter("@DriverID", driverid),
                new SqlParameter("@Name", name),
                new SqlParameter("@LicenseID", licenseid),
                new SqlParameter("@Sex", sex),
                new SqlParameter("@BirthDate", birthdate),
                new SqlParameter("@Address", address),
                new SqlParameter("@AllowVehicleModel", allowvehiclemodel),
                new SqlParameter("@ValidPeriod", validperiod),
                new SqlParameter("@CollectionCardDate", collectioncarddate),
                new SqlParameter("@AnnualVerificationDate", annualverificationdate),
                new SqlParameter("@NativePlace", nativeplace),
                new SqlParameter("@ContactPhone", contactphone),
                new SqlParameter("@MobilePhone", mobilephone),
                new SqlParameter("@Remark", remark),
                new SqlParameter("@IconUrl", iconurl),
                new SqlParameter("@CredentialNO", credentialno),
                new SqlParameter("@AptitudeLevel", aptitudelevel),
                new SqlParameter("@ValidityPeriod", validityperiod),
                new SqlParameter("@SurveyDate", surveydate),
                new SqlParameter("@GuarantorID", guarantorid),
                new SqlParameter("@GuarantorName", guarantorname),
                new SqlParameter("@GuarantorSex", guarantorsex),
                new SqlParameter("@GuarantorNativePlace", guarantornativeplace),
                new SqlParameter("@GuarantorPhone", guarantorphone),
                new SqlParameter("@Notebook", notebook),
                new SqlParameter("@AllowVehicleModel1", allowvehiclemodel1),
                new SqlParameter("@FileNumber", filenumber),
                new SqlParameter("@PKID", id)
            };
        }

        /// <summary>
        /// Saves a new driver: copies the form into fields, inserts one row, then alerts and moves
        /// the browser to ManageVehicleDriverProfile.aspx. There is no try block here, so an empty
        /// hidden id, a non-numeric list value or an unparsable date throws out of the handler
        /// before any insert.
        /// </summary>
        protected void _Submit_Click(object sender, EventArgs e)
        {
            // One timestamp is taken up front so every blank date in this save gets the same
            // value.
            DateTime defaultTime = DateTime.Now;                //默认时间
            // int.Parse needs _UserID to hold digits; an empty hidden field throws
            // FormatException.
            driverid = int.Parse(_UserID.Value);//调入
            name = this._UserName.Text;
            licenseid = this._LicenseID.Text;
            sex = this._Sex.SelectedValue;
            // Blank or whitespace-only date text means now; any other text goes to DateTime.Parse,
            // which follows the server's current culture.
            if (this._BirthDate.Text.Trim() == "")
            {
                birthdate = defaultTime;
            }
            else
            {
                birthdate = DateTime.Parse(this._BirthDate.Text);
            }
            address = this._Address.Text;
            filenumber = this._FileNumber.Text;
            // AllowVehicleModel1 comes from the free-text box _AllowVehicleModel2; the
            // _AllowVehicleModel drop-down is not read.
            allowvehiclemodel1 = this._AllowVehicleModel2.Text;
            if (this._ValidPeriod.Text.Trim() == "")
            {
                validperiod = defaultTime;
            }
            else
            {
                validperiod = DateTime.Parse(this._ValidPeriod.Text);
            }
            if (this._CollectionCardDate.Text.Trim() == "")
            {
                collectioncarddate = defaultTime;
            }
            else
            {
                collectioncarddate = DateTime.Parse(this._CollectionCardDate.Text);
            }
            if (this._AnnualVerificationDate.Text.Trim() == "")
            {
                annualverificationdate = defaultTime;
            }
            else
            {
                annualverificationdate = DateTime.Parse(this._AnnualVerificationDate.Text);
            }
            nativeplace = this._NativePlace.Text;
            contactphone = this._ContactPhone.Text;
            mobilephone = this._MobilePhone.Text;
            remark = this._Remark.Text;
            // IconUrl comes from the hidden _ImageUrl, so on a modify it keeps the path loaded in
            // Page_Load unless the client changed that field.
            iconurl = this._ImageUrl.Value;
            credentialno = this._CredentialNO.Text;
            // Sex stays a string, but AptitudeLevel and GuarantorSex are parsed as integers from
            // their drop-down values.
            aptitudelevel = int.Parse(this._AptitudeLevel.SelectedValue);
            if (this._ValidityPeriod.Text.Trim() == "")
            {
                validityperiod = defaultTime;
            }
            else
            {
                validityperiod = DateTime.Parse(this._ValidityPeriod.Text);
            }
            if (this._SurveyDate.Text.Trim() == "")
            {
                surveydate = defaultTime;
            }
            else
            {
                surveydate = DateTime.Parse(this._SurveyDate.Text);
            }
            // The hidden guarantor id must also hold an integer; an empty value throws.
            guarantorid = int.Parse(this._GuarantorID.Value);
            guarantorname = this._GuarantorName.Text;
            guarantorsex = int.Parse(this._GuarantorSex.SelectedValue);
            guarantornativeplace = this._GuarantorNativePlace.Text;
            guarantorphone = this._GuarantorPhone.Text;
            notebook = this._Notebook.Text;


            // Each named parameter comes from GetDriverParameters; this statement does not use the
            // extra @PKID it also supplies.
            string strSql = "INSERT INTO oaVehicleDriver1"
                          + "           (DriverID, Name, LicenseID, Sex, BirthDate, Address, AllowVehicleModel, ValidPeriod, "
                          + "             CollectionCardDate, AnnualVerificationDate, NativePlace, ContactPhone, MobilePhone, "
                          + "             Remark, IconUrl, CredentialNO, AptitudeLevel, ValidityPeriod, SurveyDate,"
                          + "             GuarantorID, GuarantorName,GuarantorSex, GuarantorNativePlace, GuarantorPhone, Notebook,"
                          + "             AllowVehicleModel1,FileNumber)"
                          + "             VALUES (@DriverID, @Name, @LicenseID, @Sex, @BirthDate, @Address, @AllowVehicleModel, "
                          + "             @ValidPeriod, @CollectionCardDate, @AnnualVerificationDate, @NativePlace, @ContactPhone, "
                          + "             @MobilePhone, @Remark, @IconUrl, @CredentialNO, @AptitudeLevel, @ValidityPeriod, @SurveyDate, "
                          + "             @GuarantorID, @GuarantorName, @GuarantorSex, @GuarantorNativePlace, @GuarantorPhone, @Notebook, "
                          + "             @AllowVehicleModel1, @FileNumber)";
            SqlHelper.ExecuteNonQuery(Role.SystemConfig.ConnectionString, CommandType.Text, strSql, GetDriverParameters());
            // Navigation happens in the browser after the alert, through script registered by
            // RunJs, rather than through a server redirect.
            RunJs("AlertMessage", "alert('驾驶员资料添加成功！');window.location.href='ManageVehicleDriverProfile.aspx';");
        }

        /// <summary>
        /// Saves edits to an existing driver: repeats the field collection of _Submit_Click inside
        /// a try block, then updates the row whose PKID is the ViewState id from the first load.
        /// </summary>
        protected void _Modify_Click(object sender, EventArgs e)
        {
            DateTime defaultTime = DateTime.Now;                //默认时间
            try
            {
                // A FormatException from any int.Parse or DateTime.Parse below skips the update
                // and goes to the numeric-input alert.
                driverid = int.Parse(_UserID.Value);
                name = this._UserName.Text;
                licenseid = this._LicenseID.Text;
                sex = this._Sex.SelectedValue;
                if (this._BirthDate.Text.Trim() == "")
                {
                    birthdate = defaultTime;
                }
                else
                {
                    birthdate = DateTime.Parse(this._BirthDate.Text);
                }
                address = this._Address.Text;
                filenumber = this._FileNumber.Text;
                allowvehiclemodel1 = this._AllowVehicleModel2.Text;
                if (this._ValidPeriod.Text.Trim() == "")
                {
                    validperiod = defaultTime;
                }
                else
                {
                    validperiod = DateTime.Parse(this._ValidPeriod.Text);
                }
                if (this._CollectionCardDate.Text.Trim() == "")
                {
                    collectioncarddate = defaultTime;
                }
                else
                {
                    collectioncarddate = DateTime.Parse(this._CollectionCardDate.Text);
                }
                if (this._AnnualVerificationDate.Text.Trim() == "")
                {
                    annualverificationdate = defaultTime;
                }
                else
                {
                    annualverificationdate = DateTime.Parse(this._AnnualVerificationDate.Text);
                }
                nativeplace = this._NativePlace.Text;
                contactphone = this._ContactPhone.Text;
                mobilephone = this._MobilePhone.Text;
                remark = this._Remark.Text;
                iconurl = this._ImageUrl.Value;
                credentialno = this._CredentialNO.Text;
                aptitudelevel = int.Parse(this._AptitudeLevel.SelectedValue);
                if (this._ValidityPeriod.Text.Trim() == "")
                {
                    validityperiod = defaultTime;
                }
                else
                {
                    validityperiod = DateTime.Parse(this._ValidityPeriod.Text);
                }
                if (this._SurveyDate.Text.Trim() == "")
                {
                    surveydate = defaultTime;
                }
                else
                {
                    surveydate = DateTime.Parse(this._SurveyDate.Text);
                }
                guarantorid = int.Parse(this._GuarantorID.Value);
                guarantorname = this._GuarantorName.Text;
                guarantorsex = int.Parse(this._GuarantorSex.SelectedValue);
                guarantornativeplace = this._GuarantorNativePlace.Text;
                guarantorphone = this._GuarantorPhone.Text;
                notebook = this._Notebook.Text;
                // The WHERE clause binds @PKID to the ViewState id; if the page is opened with
                // action=modi but no id, that id is 0, so only a row with PKID 0 would change.
                string strSql = "UPDATE oaVehicleDriver1 SET DriverID =@DriverID, Name =@Name, LicenseID =@LicenseID, "
                              + "                        Sex =@Sex, BirthDate =@BirthDate, Address =@Address, AllowVehicleModel =@AllowVehicleModel"
                              + "                        , ValidPeriod =@ValidPeriod, CollectionCardDate =@CollectionCardDate"
                              + "                        , AnnualVerificationDate =@AnnualVerificationDate, NativePlace =@NativePlace"
                              + "                        , ContactPhone =@ContactPhone, MobilePhone =@MobilePhone, "
                              + "                        Remark =@Remark, IconUrl =@IconUrl, CredentialNO =@CredentialNO"
                              + "                        , AptitudeLevel =@AptitudeLevel, ValidityPeriod =@ValidityPeriod"
                              + "                         , SurveyDate =@SurveyDate, GuarantorID =@GuarantorID, GuarantorName =@GuarantorName"
                              + "                                , GuarantorSex =@GuarantorSex, GuarantorNativePlace =@GuarantorNativePlace,"
                              + " GuarantorPhone =@GuarantorPhone, Notebook =@Notebook, AllowVehicleModel1=@AllowVehicleModel1"
                              + ", FileNumber=@FileNumber WHERE PKID=@PKID";
                // Runs inside the try, so a database error also ends in the general error alert
                // rather than in the success message.
                SqlHelper.ExecuteNonQuery(Role.SystemConfig.ConnectionString, CommandType.Text, strSql, GetDriverParameters());
                RunJs("AlertMessage", "alert('驾驶员资料修改成功！');window.location.href='ManageVehicleDriverProfile.aspx';");
            }
            catch (FormatException)
            {
                // Reached for text that int.Parse or DateTime.Parse rejects, for example an empty
                // hidden id or a malformed date.
                RunJs("ErrorMsg", "alert('请在有标注的位置填写数字');");
            }
            catch (Exception)
            {
                // Any other failure, including database errors, shows the general error alert and
                // leaves the page where it is.
                RunJs("ErrorMsg", "alert('发生错误');");
            }
        }
    }
}
