/*
 * Binds the CustomersList grid to oaCustomers rows through DataAccess.GetDataSet, using the
 * always-true condition 1=1 so no row is filtered out and ordering by customerid descending so the
 * highest IDs come first; the paging handler records the page index the user picked.
 */
using System;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Web.SubModule.Customers
{
    public partial class CustomerManage : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        private void BindGridView()
        {
            DataAccess dac = new DataAccess();
            this.CustomersList.DataSource = dac.GetDataSet("*", "oaCustomers", " 1=1 order by customerid desc");
            this.CustomersList.DataBind();
        }
        protected void CustomersList_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            this.CustomersList.PageIndex = e.NewPageIndex;
        }
    }
}
