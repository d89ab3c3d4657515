namespace ZenviVia.Web.vehiclemanagement
{
    public partial class AddVehicleDriverProfile
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox _UserName;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden _UserID;
        protected global::System.Web.UI.WebControls.TextBox _LicenseID;
        protected global::System.Web.UI.WebControls.DropDownList _Sex;
        protected global::System.Web.UI.WebControls.TextBox _BirthDate;
        protected global::System.Web.UI.WebControls.TextBox _Address;
        protected global::System.Web.UI.WebControls.TextBox _FileNumber;
        protected global::System.Web.UI.WebControls.DropDownList _AllowVehicleModel;
        protected global::System.Web.UI.WebControls.TextBox _AllowVehicleModel2;
        protected global::System.Web.UI.WebControls.TextBox _ValidPeriod;
        protected global::System.Web.UI.WebControls.TextBox _CollectionCardDate;
        protected global::System.Web.UI.WebControls.TextBox _AnnualVerificationDate;
        protected global::System.Web.UI.WebControls.TextBox _NativePlace;
        protected global::System.Web.UI.WebControls.TextBox _ContactPhone;
        protected global::System.Web.UI.WebControls.TextBox _MobilePhone;
        protected global::System.Web.UI.WebControls.TextBox _Remark;
        protected global::System.Web.UI.WebControls.TextBox _CredentialNO;
        protected global::System.Web.UI.WebControls.DropDownList _AptitudeLevel;
        protected global::System.Web.UI.WebControls.TextBox _ValidityPeriod;
        protected global::System.Web.UI.WebControls.TextBox _SurveyDate;
        protected global::System.Web.UI.WebControls.TextBox _Notebook;
        protected global::System.Web.UI.WebControls.TextBox _GuarantorName;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden _GuarantorID;
        protected global::System.Web.UI.WebControls.DropDownList _GuarantorSex;
        protected global::System.Web.UI.WebControls.TextBox _GuarantorNativePlace;
        protected global::System.Web.UI.WebControls.TextBox _GuarantorPhone;
        protected global::System.Web.UI.HtmlControls.HtmlImage imgIcon;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden _ImageUrl;
        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
