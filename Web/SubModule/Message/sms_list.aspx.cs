/*
 * Lists the signed-in user's messages in a paged grid, taking the user from the numeric userid in
 * session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Web.SubModule.Message
{
    public class sms_list : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The data source is assigned on every request, including postbacks, so the paging
            // handler's DataBind has data. Binding itself happens only on first load or on a page
            // change.
            GridView1.DataSource = SMS1.GetSMS(Convert.ToInt32(Session["userid"].ToString()));
            if (!this.Page.IsPostBack)
            {
                this.BindData();
            }
        }

        protected void BindData()
        {
            GridView1.DataBind();
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridView1.PageIndex = e.NewPageIndex;
            GridView1.DataBind();
        }
    }
}
