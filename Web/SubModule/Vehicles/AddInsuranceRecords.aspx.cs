/*
 * Adds or edits a vehicle insurance record in one form, taking the mode from the action query
 * value. Page_Load recreates the submit button on each request and binds it to the add handler or
 * the modify handler. In modify mode, the first visit loads the Insurance record by query id,
 * fills the controls and stores its key in ViewState. The handlers copy the controls into the
 * shared isr object and call the data layer. They then reply with an alert script that moves to
 * the insurance list page.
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
using ZenviVia.Contacts;


public partial class SubModule_Vehicles_AddInsuranceRecords : System.Web.UI.Page
{
    /// <summary>
    /// Filled from the database on first load or from the form in the click handlers; it lives for
    /// one request only.
    /// </summary>
    Insurance isr = new Insurance();
    /// <summary>
    /// Record key carried across the postback in ViewState; it reads 0 when unset.
    /// </summary>
    protected int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Recreated on each request so the Click wired below can fire on postback. The fixed ID
        // btnSubmit keeps the posted button matched to this control.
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
            btn1.Click += new EventHandler(ModiInsuranceInfo_Click);
            btn1.ID = "btnSubmit";
            btn1.Text = "修改";
        }
        else
        {
            btn1.Click += new EventHandler(SaveInsuranceInfo_Click);
            btn1.ID = "btnSubmit";
            btn1.Text = "保存";
        }

        this.PlaceHolder1.Controls.Add(btn1);
        this.PlaceHolder1.Controls.Add(lb);
        this.PlaceHolder1.Controls.Add(hRest);

        //更新
        if ((!this.Page.IsPostBack) && (Request.QueryString["action"] != null) && (Request.QueryString["action"] != string.Empty) && (Request.QueryString["action"].Trim().ToLower() == "modi") && (Request.QueryString["id"] != null) && (Request.QueryString["id"] != string.Empty))
        {
            // Runs only on the first GET in modify mode with a non-empty id. A non-numeric id
            // throws FormatException.
            bool result = isr.GetInsuranceByIsrID(Convert.ToInt32(Request.QueryString["id"]));

            if (result)
            {
                id = isr.PKID;
                this.txtVehicleLicenses.Text = isr.VehicleLicenses;
                // InsuranceType and ExpireRemind are stored as list positions, so the item order
                // in the list controls must follow the stored codes.
                this.sltInsuranceType.SelectedIndex = isr.InsuranceType;
                this.txtInsuranceCompany.Text = isr.InsuranceCompany;
                this.txtPolicyNumber.Text = isr.PolicyNumber;
                this.txtBeginDate.Text = isr.BeginDate.ToString("yyyy-MM-dd");
                this.txtExpireDate.Text = isr.ExpireDate.ToString("yyyy-MM-dd");
                // The amount is shown with ToString and saved back as the raw text of the box.
                this.txtInsureMoney.Text = isr.InsureMoney.ToString();
                // PolicyHolder is a user id. The box shows the looked-up name, and the hidden
                // field keeps the id that is read back on save.
                this.txtPolicyHolder.Text = Users.GetUserNameByUserID(isr.PolicyHolder);
                this.txtPolicyHolderID.Value = Convert.ToString(isr.PolicyHolder);
                this.rblExpireRemind.SelectedIndex = isr.ExpireRemind;
                this.txtRemarks.Text = isr.Remarks;
            }
        }
    }

    /// <summary>
    /// 新加汽车投保信息
    /// </summary>
    protected void SaveInsuranceInfo_Click(object sender, EventArgs e)
    {
        this.isr.VehicleLicenses = this.txtVehicleLicenses.Text;
        this.isr.InsuranceType = this.sltInsuranceType.SelectedIndex;
        this.isr.InsuranceCompany = this.txtInsuranceCompany.Text;
        this.isr.PolicyNumber = this.txtPolicyNumber.Text;
        // Dates are trimmed before parsing, so surrounding spaces are accepted. An empty box
        // throws FormatException.
        this.isr.BeginDate = Convert.ToDateTime(this.txtBeginDate.Text.Trim());
        this.isr.ExpireDate = Convert.ToDateTime(this.txtExpireDate.Text.Trim());
        this.isr.InsureMoney = this.txtInsureMoney.Text;
        // An empty hidden id throws FormatException, so a policy holder must be chosen before
        // saving.
        this.isr.PolicyHolder = Convert.ToInt32(this.txtPolicyHolderID.Value);
        this.isr.ExpireRemind = this.rblExpireRemind.SelectedIndex;
        this.isr.Remarks = this.txtRemarks.Text;

        // Returns a bool; both outcomes write an alert script and go to the list page.
        bool insertResult = this.isr.AddNewVehicleInsurance();
        if (insertResult)
        {
            Response.Write("<script type='text/javascript'>alert('新加操作成功');window.location.href='/vehicle/ManInsuranceRecords.aspx';</script>");
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('新加操作失败');window.location.href='/vehicle/ManInsuranceRecords.aspx';</script>");
        }
    }
    //更新投保记录
    protected void ModiInsuranceInfo_Click(object sender, EventArgs e)
    {
        // The key is restored from ViewState before updating, and the same id is also passed to
        // the update call.
        this.isr.PKID = id;
        this.isr.VehicleLicenses = this.txtVehicleLicenses.Text;
        this.isr.InsuranceType = this.sltInsuranceType.SelectedIndex;
        this.isr.InsuranceCompany = this.txtInsuranceCompany.Text;
        this.isr.PolicyNumber = this.txtPolicyNumber.Text;
        this.isr.BeginDate = Convert.ToDateTime(this.txtBeginDate.Text.Trim());
        this.isr.ExpireDate = Convert.ToDateTime(this.txtExpireDate.Text.Trim());
        this.isr.InsureMoney = this.txtInsureMoney.Text;
        this.isr.PolicyHolder = Convert.ToInt32(this.txtPolicyHolderID.Value);
        this.isr.ExpireRemind = this.rblExpireRemind.SelectedIndex;
        this.isr.Remarks = this.txtRemarks.Text;

        bool modiResult = isr.UpdateInsuranceByIsrID(id);
        if (modiResult)
        {
            Response.Write("<script type='text/javascript'>alert('更新资料成功');window.location.href='/vehicle/ManInsuranceRecords.aspx';</script>");
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('更新资料失败');window.location.href='/vehicle/ManInsuranceRecords.aspx';</script>");
        }
    }
}
