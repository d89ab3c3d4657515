/*
 * Builds a Customer from the add-customer form when Save is clicked, stores it, and sends the
 * browser to the detail page of the new record. The text inputs are read straight from the posted
 * form by their names, while the four drop-down lists are read through their controls. Every value
 * is trimmed before it is stored.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZenviVia.Role;
using ZenviVia.Model;

public partial class SubModule_Customers_AddCustomer : System.Web.UI.Page
{    
    protected HtmlForm form1;
    protected TextBox CustomerName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected DropDownList CustomerType;
    protected TextBox CustomerKeyword;
    protected DropDownList CustomerIndustory;
    protected DropDownList CustomerState;
    protected DropDownList CustomerSource;
    protected TextBox CustomerRevenue;
    protected TextBox CustomerStaffNum;
    protected TextBox CustomerTel;
    protected TextBox CustomerFax;
    protected TextBox CustomerEmail;
    protected TextBox CustomerHomepage;
    protected TextBox CustomerAddress;
    protected TextBox Remarks;
    protected Button SaveInfo;
    protected Label ShowError;

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    //添加功能
    protected void SaveInfo_Click(object sender, EventArgs e)
    {        
        // Each Request.Form key must be present in the post, because Trim on the null returned for
        // a missing key throws before anything is saved.
        Customer customer = new Customer
        {     
           CustomerName=Request.Form["CustomerName"].Trim(),
           CustomerKeyword=Request.Form["CustomerKeyword"].Trim(),
           CustomerType=CustomerType.SelectedValue.Trim(),
           CustomerIndustory=CustomerIndustory.SelectedValue.Trim(),
           CustomerState=CustomerState.SelectedValue.Trim(),
           CustomerSource=CustomerSource.SelectedValue.Trim(),
           CustomerRevenue=Request.Form["CustomerRevenue"].Trim(),
           CustomerStaffNum=Request.Form["CustomerStaffNum"].Trim(),
           CustomerTel=Request.Form["CustomerTel"].Trim(),
           CustomerFax=Request.Form["CustomerFax"].Trim(),
           CustomerEmail=Request.Form["CustomerEmail"].Trim(),
           CustomerHomepage=Request.Form["CustomerHomepage"].Trim(),
           CustomerAddress=Request.Form["CustomerAddress"].Trim(),
           Remarks=Request.Form["Remarks"].Trim()
        };

        int insertid = customer.AddCustomerInfo();
        // The id returned by AddCustomerInfo becomes the cid query value, so a new record 42 opens
        // ViewDetail.aspx?cid=42.
        Response.Redirect("ViewDetail.aspx?cid=" + insertid);
    }

}
