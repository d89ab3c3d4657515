/*
 * Serves one form that either adds a new driver record or edits an existing one, and the action
 * query value picks the mode. Page_Load builds the submit button on every request and wires it to
 * the add handler or the modify handler. In modify mode, the first visit loads the Driver by the
 * query id, fills the controls and keeps the record key in ViewState. Both handlers copy the
 * controls into the shared dvr object and call the data layer. They then answer with a script that
 * shows an alert and moves to ManDriverInfo.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Vehicle;
using ZenviVia.Role;

public partial class SubModule_Vehicles_AddDriverInfo : System.Web.UI.Page
{
    /// <summary>
    /// One Driver object per request. Page_Load fills it when loading, and the click handlers
    /// overwrite its fields before saving, so only ViewState carries anything between postbacks.
    /// </summary>
    protected Driver dvr = new Driver();
    /// <summary>
    /// Record key kept in ViewState so the modify postback still knows which driver it edits. It
    /// reads 0 if it was never set, as when the page is opened in add mode.
    /// </summary>
    protected int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The submit button is created on every request, postbacks included. Its Click event only
        // fires if a control with the same ID exists again when postback events are raised after
        // Page_Load.
        Button btn1 = new Button();

        Label lb = new Label();
        lb.ID = "lblSpace";
        lb.Text = "&nbsp;";

        HtmlInputReset hRest = new HtmlInputReset();
        hRest.ID = "ResetForm";
        hRest.Value = "重置";

        //改变提交按钮
        if ((!string.IsNullOrEmpty(Request.QueryString["action"])) && (Request.QueryString["action"].Trim().ToLower() == "modi"))
        {
            // The action value is trimmed and lowercased, so "Modi" or " MODI" also selects the
            // modify handler. Any other value, or none, falls to the add handler.
            btn1.Click += new EventHandler(ModiDriverInfo_Click);
            // Both branches use the ID btnSubmit, so the posted button name maps back to this
            // control whichever mode is active.
            btn1.ID = "btnSubmit";
            btn1.Text = "修改";
        }
        else
        {
            btn1.Click += new EventHandler(SaveDriverInfo_Click);
            btn1.ID = "btnSubmit";
            btn1.Text = "保存";
        }

        // The order of adding sets the rendered order: submit button, spacer, then the reset
        // input.
        this.PlaceHolder1.Controls.Add(btn1);
        this.PlaceHolder1.Controls.Add(lb);
        this.PlaceHolder1.Controls.Add(hRest);

        //更新
        if ((!this.IsPostBack) && (Request.QueryString["action"] != null) && (Request.QueryString["action"] != string.Empty) && (Request.QueryString["action"].Trim().ToLower() == "modi") && (Request.QueryString["id"] != null) && (Request.QueryString["id"] != string.Empty))
        {
            // Runs only on the first GET, so on postbacks the controls keep their posted values
            // instead of being reloaded. A non-numeric id makes Convert.ToInt32 throw
            // FormatException.
            bool result = dvr.GetVehicleDriverByDrvID(Convert.ToInt32(Request.QueryString["id"]));

            if (result)
            {
                // Saved so ModiDriverInfo_Click can update by key after the postback.
                id = dvr.PKID;
                // The visible box shows the user name, while the hidden field carries the numeric
                // UserID that the handlers read back.
                this.txtUserName.Text = Users.GetUserNameByUserID(dvr.UserID);
                this.txtUserID.Value = Convert.ToString(dvr.UserID);
                this.txtWorkNum.Text = dvr.WorkNum;
                // Stored codes are used directly as list positions, so the item order in the
                // drop-downs must match the codes.
                this.sltSex.SelectedIndex = dvr.Sex;//0表示男 
                this.txtIDNum.Text = dvr.IDNum;
                this.sltAcademic.SelectedIndex = dvr.Academic;//0表示初中
                // Dates are written as yyyy-MM-dd and parsed back with Convert.ToDateTime in the
                // handlers.
                this.txtBirthDate.Text = dvr.BirthDate.ToString("yyyy-MM-dd");
                this.txtNativePlace.Text = dvr.NativePlace;
                this.txtTelNumber.Text = dvr.TelNumber;
                this.txtCellPhoneNum.Text = dvr.CellPhoneNum;
                this.txtWorkDate.Text = dvr.WorkDate.ToString("yyyy-MM-dd");
                this.sltStaffStatus.SelectedIndex = dvr.StaffStatus;
                this.txtLicensesNum.Text = dvr.LicensesNum;
                this.txtGetLicensesNum.Text = dvr.GetLicensesNum.ToString("yyyy-MM-dd");
                this.txtMotorCycleType.Text = dvr.MotorCycleType;
                this.sltDriveTimes.SelectedIndex = dvr.DriveTimes;
                this.txtAddress.Text = dvr.Address;
                this.txtRemarks.Text = dvr.Remarks;
            }
        }
    }

    /// <summary>
    /// 保存驾驶员资料
    /// </summary>
    protected void SaveDriverInfo_Click(object sender, EventArgs e)
    {
        // An empty hidden UserID or an empty date box makes Convert throw FormatException before
        // any save is tried.
        dvr.UserID = Convert.ToInt32(this.txtUserID.Value);
        dvr.UserName = this.txtUserName.Text;
        dvr.WorkNum = this.txtWorkNum.Text;
        dvr.Sex = this.sltSex.SelectedIndex;//0表示男
        dvr.IDNum = this.txtIDNum.Text;
        dvr.Academic = this.sltAcademic.SelectedIndex;//0表示初中
        dvr.BirthDate = Convert.ToDateTime(this.txtBirthDate.Text);
        dvr.NativePlace = this.txtNativePlace.Text;
        dvr.TelNumber = this.txtTelNumber.Text;
        dvr.CellPhoneNum = this.txtCellPhoneNum.Text;
        // The department code is fixed at 1 for every saved driver.
        dvr.DepartCode = 1;
        dvr.WorkDate = Convert.ToDateTime(this.txtWorkDate.Text);
        dvr.StaffStatus = this.sltStaffStatus.SelectedIndex;//0表示员工
        dvr.LicensesNum = this.txtLicensesNum.Text;
        dvr.GetLicensesNum = Convert.ToDateTime(this.txtGetLicensesNum.Text);
        dvr.MotorCycleType = this.txtMotorCycleType.Text;
        dvr.DriveTimes = this.sltDriveTimes.SelectedIndex;//0表示小于1年
        dvr.Address = this.txtAddress.Text;
        dvr.Remarks = this.txtRemarks.Text;

        // Only -1 is read as failure; any other return value is reported as success.
        int insertResult = dvr.AddNewDriver();
        if (insertResult != -1)
        {
            // The script is written into the response, so in either outcome the browser shows the
            // alert and then goes to the list page.
            Response.Write("<script type='text/javascript'>alert('新加操作成功');window.location.href='ManDriverInfo.aspx';</script>");
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('新加操作失败');window.location.href='ManDriverInfo.aspx';</script>");
        }
    }
    //更新
    protected void ModiDriverInfo_Click(object sender, EventArgs e)
    {
        dvr.UserID = Convert.ToInt32(this.txtUserID.Value);
        dvr.UserName = this.txtUserName.Text;
        dvr.WorkNum = this.txtWorkNum.Text;
        dvr.Sex = this.sltSex.SelectedIndex;//0表示男
        dvr.IDNum = this.txtIDNum.Text;
        dvr.Academic = this.sltAcademic.SelectedIndex;//0表示初中
        dvr.BirthDate = Convert.ToDateTime(this.txtBirthDate.Text);
        dvr.NativePlace = this.txtNativePlace.Text;
        dvr.TelNumber = this.txtTelNumber.Text;
        dvr.CellPhoneNum = this.txtCellPhoneNum.Text;
        dvr.DepartCode = 1;
        dvr.WorkDate = Convert.ToDateTime(this.txtWorkDate.Text);
        dvr.StaffStatus = this.sltStaffStatus.SelectedIndex;//0表示员工
        dvr.LicensesNum = this.txtLicensesNum.Text;
        dvr.GetLicensesNum = Convert.ToDateTime(this.txtGetLicensesNum.Text);
        dvr.MotorCycleType = this.txtMotorCycleType.Text;
        dvr.DriveTimes = this.sltDriveTimes.SelectedIndex;//0表示小于1年
        dvr.Address = this.txtAddress.Text;
        dvr.Remarks = this.txtRemarks.Text;

        // Updates the row whose key was kept in ViewState on the first load. If the page never
        // loaded a record, id is 0.
        bool modiResult = dvr.UpdateVehicleDriverByDrvID(id);

        if (modiResult)
        {
            Response.Write("<script type='text/javascript'>alert('资料更新成功');window.location.href='ManDriverInfo.aspx';</script>");
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('资料更新失败');window.location.href='ManDriverInfo.aspx';</script>");
        }
    } 
}
