/*
 * Edits one customer's details. Page_Load loads the customer by the integer ID query value on
 * every request and fills the text boxes. Drop-down selections are set only on first load, so the
 * user's choices survive the postback. Page_Load also overwrites the text boxes before click
 * events run, so SaveInfo_Click reads the typed values from Request.Form, takes cid as the id to
 * update, and redirects to the detail page on success.
 */
using System;
using System.Data;
using System.Data.SqlClient;
public partial class SubModule_Customers_ModifyInfo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ZenviVia.Role.Customer f = new ZenviVia.Role.Customer();
        // int.Parse throws if ID is missing or not a number.
        int CustomerID = int.Parse(Request.QueryString["ID"]);
        DataSet ds = f.GetCustomerInfoByID(CustomerID);
        // Nothing is filled unless exactly one row comes back.
        if (ds.Tables[0].Rows.Count == 1) {
            CustomerName.Text = ds.Tables[0].Rows[0]["CustomerName"].ToString();
            CustomerKeyword.Text = ds.Tables[0].Rows[0]["CustomerKeyword"].ToString();
            CustomerRevenue.Text = ds.Tables[0].Rows[0]["CustomerRevenue"].ToString();
            CustomerStaffNum.Text = ds.Tables[0].Rows[0]["CustomerStaffNum"].ToString();
            CustomerTel.Text = ds.Tables[0].Rows[0]["CustomerTel"].ToString();
            CustomerFax.Text = ds.Tables[0].Rows[0]["CustomerFax"].ToString();
            CustomerEmail.Text = ds.Tables[0].Rows[0]["CustomerEmail"].ToString();
            CustomerHomepage.Text = ds.Tables[0].Rows[0]["CustomerHomepage"].ToString();
            CustomerAddress.Text = ds.Tables[0].Rows[0]["CustomerAddress"].ToString();
            Remarks.Text = ds.Tables[0].Rows[0]["Remarks"].ToString();
            cid.Text = ds.Tables[0].Rows[0]["CustomerID"].ToString();
            if (!IsPostBack)
            {
                CustomerType.SelectedValue = ds.Tables[0].Rows[0]["CustomerType"].ToString();
                CustomerIndustory.SelectedValue = ds.Tables[0].Rows[0]["CustomerIndustory"].ToString();
                CustomerState.SelectedValue = ds.Tables[0].Rows[0]["CustomerState"].ToString();
                CustomerSource.SelectedValue = ds.Tables[0].Rows[0]["CustomerSource"].ToString();
            }
        }
    }
    protected void SaveInfo_Click(object sender, EventArgs e)
    {
        ZenviVia.Role.Customer f = new ZenviVia.Role.Customer();
        // Form keys are the controls' posted names, which equal their ids only when no naming
        // container adds a prefix. A missing key makes Trim throw.
        f.CustomerName = Request.Form["CustomerName"].Trim();
        f.CustomerKeyword = Request.Form["CustomerKeyword"].Trim();
        f.CustomerType = CustomerType.SelectedValue.Trim();
        f.CustomerIndustory = CustomerIndustory.SelectedValue.Trim();
        f.CustomerState = CustomerState.SelectedValue.Trim();
        f.CustomerSource = CustomerSource.SelectedValue.Trim();
        f.CustomerRevenue = Request.Form["CustomerRevenue"].Trim();
        f.CustomerStaffNum = Request.Form["CustomerStaffNum"].Trim();
        f.CustomerTel = Request.Form["CustomerTel"].Trim();
        f.CustomerFax = Request.Form["CustomerFax"].Trim();
        f.CustomerEmail = Request.Form["CustomerEmail"].Trim();
        f.CustomerHomepage = Request.Form["CustomerHomepage"].Trim();
        f.CustomerAddress = Request.Form["CustomerAddress"].Trim();
        f.Remarks = Request.Form["Remarks"].Trim();
        f.CustomerID = Convert.ToInt32(Request.Form["cid"].Trim());
        // On success, Response.Redirect ends the response, so the success text set just before it
        // is never shown.
        if (f.UpdateCustomerInfo())
        {
            ShowError.Text = "修改客户信息成功！";
            Response.Redirect("ViewDetail.aspx?cid=" + f.CustomerID);
        }
        else
        {
            ShowError.Text = "修改客户信息失败！";
        }
    }
}
