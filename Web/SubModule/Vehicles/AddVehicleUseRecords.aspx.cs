/*
 * Handles the vehicle use request form for both new requests and edits, picking the mode from the
 * action query value. Page_Load rebuilds the submit button each request and wires it to the add
 * handler or the modify handler. In modify mode, the first visit loads the UseRecord by query id
 * and keeps its key in ViewState. It also fills the controls, including up to two applicants and
 * two drivers. The handlers copy the form into the shared urc object, turning a blank optional
 * person into 0, then call the data layer. They answer with an alert script that moves to
 * ManVehicleUseRecords.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Vehicle;
using ZenviVia.Contacts;
using ZenviVia.Role;

public partial class SubModule_Vehicles_AddVehicleUseRecords : System.Web.UI.Page
{
    /// <summary>
    /// Per-request record object, filled either from the database or from the posted form.
    /// </summary>
    UseRecord urc = new UseRecord();
    /// <summary>
    /// Key kept in ViewState for the modify postback; it reads 0 if never set.
    /// </summary>
    protected int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Created on each request so its Click fires on postback; both modes use the ID btnSubmit.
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
            btn1.Click += new EventHandler(ModiVehicleUseRecords_Click);
            btn1.ID = "btnSubmit";
            btn1.Text = "修改";
        }
        else
        {
            btn1.Click += new EventHandler(SaveVehicleUseRecords_Click);
            btn1.ID = "btnSubmit";
            btn1.Text = "保存";
        }

        this.PlaceHolder1.Controls.Add(btn1);
        this.PlaceHolder1.Controls.Add(lb);
        this.PlaceHolder1.Controls.Add(hRest);

        //更新
        if ((!this.Page.IsPostBack) && (Request.QueryString["action"] != null) && (Request.QueryString["action"] != string.Empty) && (Request.QueryString["action"].Trim().ToLower() == "modi"))
        {
            // Modify mode without an id only shows an error alert and leaves the form empty, with
            // no redirect.
            if ((Request.QueryString["id"] != null) && (Request.QueryString["id"] != string.Empty))
            {
                // A non-numeric id throws FormatException here.
                bool result = urc.GetUseRecordByUrcID(Convert.ToInt32(Request.QueryString["id"]));
                if (result)
                {
                    id = urc.PKID;
                    this.txtVehicleLicenses.Text = urc.VehicleLicenses;
                    this.txtDestination.Text = urc.Destination;
                    this.txtBeginDate.Text = urc.BeginDate.ToString("yyyy-MM-dd");
                    this.txtEndDate.Text = urc.EndDate.ToString("yyyy-MM-dd");
                    // DriveType is stored as the drop-down position, so the item order must match
                    // the stored codes.
                    this.sltDriveType.SelectedIndex = urc.DriveType;
                    // Names are looked up from the ids for display, while the hidden fields keep
                    // the ids that the handlers parse.
                    this.txtDriverName.Text = Users.UserGetTrueName(urc.DriverID.ToString());
                    this.txtDriverID.Value = urc.DriverID.ToString();
                    this.txtUserName.Text = Users.UserGetTrueName(urc.UserID.ToString());
                    this.txtUserID.Value = urc.UserID.ToString();
                    // A value of 0 marks no second applicant, so the fields stay empty. The same
                    // rule applies to the second driver below.
                    if (urc.UserID2nd != 0)
                    {
                        this.txtUserID2nd.Value = urc.UserID2nd.ToString();
                        this.txtUserName2nd.Text = Users.GetUserNameByUserID(urc.UserID2nd);
                    }
                    if (urc.DriverID2nd != 0)
                    {
                        this.txtDriverID2.Value = urc.DriverID2nd.ToString();
                        this.txtDriver2Name.Text = Users.UserGetTrueName(urc.DriverID2nd.ToString());
                    }
                    this.txtReason.Text = urc.Reason;
                    this.txtKMNumber.Text = urc.KMNumber.ToString();
                    this.txtExpenseCosts.Text = urc.ExpenseCosts.ToString();
                    this.txtRemarks.Text = urc.Remarks;                   
                }
            }
            else
            {
                Response.Write ("<script type='text/javascript'>alert('错误的传入参数');</script>");
            }
        }       
    }   

    /// <summary>
    /// 保存车辆车辆使用申请单
    /// </summary>
    protected void SaveVehicleUseRecords_Click(object sender, EventArgs e)
    {
        this.urc.VehicleLicenses = this.txtVehicleLicenses.Text;
        this.urc.Destination = this.txtDestination.Text;
        this.urc.BeginDate = Convert.ToDateTime(this.txtBeginDate.Text);
        this.urc.EndDate = Convert.ToDateTime(this.txtEndDate.Text);
        this.urc.DriveType = this.sltDriveType.SelectedIndex;
        // New requests always get department code 0, while the modify handler derives it from the
        // applicant.
        this.urc.UseDeptCode = 0;//统一设为0
        this.urc.VehicleID = 0;
        // The applicant and the first driver are required, since an empty hidden id throws
        // FormatException.
        this.urc.UserID = Convert.ToInt32(this.txtUserID.Value);//申请人UserID
        // Trimming lets a whitespace-only value count as blank. For example, " " stores 0 and "12"
        // stores 12.
        if (!string.IsNullOrEmpty(this.txtUserID2nd.Value.Trim()))
        {
            this.urc.UserID2nd = Convert.ToInt32(this.txtUserID2nd.Value);
        }
        else
        {
            this.urc.UserID2nd = 0;
        }
        this.urc.DriverID = Convert.ToInt32(this.txtDriverID.Value);
        if (!string.IsNullOrEmpty(this.txtDriverID2.Value.Trim()))
        {
            this.urc.DriverID2nd = Convert.ToInt32(this.txtDriverID2.Value);
        }
        else
        {
            this.urc.DriverID2nd = 0;
        }

        this.urc.Reason = this.txtReason.Text;
        // Kilometres and costs are passed on as trimmed text, not parsed here.
        this.urc.KMNumber = this.txtKMNumber.Text.Trim();
        this.urc.ExpenseCosts = this.txtExpenseCosts.Text.Trim();
        this.urc.Remarks = this.txtRemarks.Text;

        // Both outcomes write an alert script and move to the list page.
        bool insertResult = urc.AddNewVehicleUseRecord();
        if (insertResult)
        {
            Response.Write("<script type='text/javascript'>alert('新加操作成功');window.location.href='ManVehicleUseRecords.aspx';</script>");
        }
        else
        {
            Response.Write ("<script type='text/javascript'>alert('新加操作失败');window.location.href='ManVehicleUseRecords.aspx';</script>");
        }
        
    }
    //修改
    protected void ModiVehicleUseRecords_Click(object sender, EventArgs e)
    {
        this.urc.VehicleLicenses = this.txtVehicleLicenses.Text;
        this.urc.Destination = this.txtDestination.Text;
        this.urc.BeginDate = Convert.ToDateTime(this.txtBeginDate.Text);
        this.urc.EndDate = Convert.ToDateTime(this.txtEndDate.Text);
        this.urc.DriveType = this.sltDriveType.SelectedIndex;
        this.urc.VehicleID = 0;
        this.urc.UserID = Convert.ToInt32(this.txtUserID.Value);
        // The department code is looked up from the applicant's UserID, so changing the applicant
        // on edit also changes the stored department.
        this.urc.UseDeptCode = Department.GetDeptCode(Convert.ToInt32(this.txtUserID.Value));
        if (!string.IsNullOrEmpty(this.txtUserID2nd.Value.Trim()))
        {
            this.urc.UserID2nd = Convert.ToInt32(this.txtUserID2nd.Value);
        }
        else
        {
            this.urc.UserID2nd = 0;
        }
        this.urc.DriverID = Convert.ToInt32(this.txtDriverID.Value);
        if (!string.IsNullOrEmpty(this.txtDriverID2.Value.Trim()))
        {
            this.urc.DriverID2nd = Convert.ToInt32(this.txtDriverID2.Value);
        }
        else
        {
            this.urc.DriverID2nd = 0;
        }

        this.urc.Reason = this.txtReason.Text;
        this.urc.KMNumber = this.txtKMNumber.Text.Trim();
        this.urc.ExpenseCosts = this.txtExpenseCosts.Text.Trim();
        this.urc.Remarks = this.txtRemarks.Text;

        // Updates the row whose key was kept in ViewState on the first load.
        bool modiResult = urc.UpdateUseRecordByUrcID(id);

        if (modiResult)
        {
            Response.Write("<script type='text/javascript'>alert('资料更新成功');window.location.href='ManVehicleUseRecords.aspx';</script>");
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('资料更新失败');window.location.href='ManVehicleUseRecords.aspx';</script>");
        }
    }
    protected void Reset_Click(object sender, EventArgs e)
    {
        
    }

}
