/*
 * Lists plans in the PlanManage grid and filters them through plan.GetPlanBySearch. Page_Load
 * binds every oaPlan row on each request, postbacks included. A search click runs later in the
 * same request, rebinds the grid with its results and sets a view-state flag that paging checks,
 * so later pages keep showing search results rather than the full list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Plan;
using ZenviVia.Role;
using ZenviVia.Data;
using System.Data.SqlClient;

public partial class view_plan : System.Web.UI.Page
{
    plan planobj = new plan();
    protected void Page_Load(object sender, EventArgs e)
    {
        string sql = "select * from oaPlan";
        using (SqlConnection conn = new SqlConnection(SystemConfig.ConnectionString))
        {
            DataSet newds = new DataSet();
            SqlDataAdapter adapter = new SqlDataAdapter(sql, conn);
            adapter.Fill(newds, "oaPlan");

            PlanManage.AutoGenerateColumns = false;
            PlanManage.DataSource = newds;
            PlanManage.DataMember = "oaPlan";
            PlanManage.DataBind();
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["search"] = true;
        // Convert.ToInt32 requires the selected plan type value to be numeric, and the text
        // filters are passed trimmed.
        PlanManage.DataSource = planobj.GetPlanBySearch(txtPlanname.Text.Trim(), Convert.ToInt32(txtPlantype.SelectedValue), txtBegindate.Text.Trim(), txtEnddate.Text.Trim(), txtCreater.Text.Trim(), txtAuthor.Text.Trim());
        PlanManage.DataBind();
    }
     
    protected void PlanManageRowDeleting(object sender, GridViewDeleteEventArgs e)
    {

    }

    protected void PlanManage_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.PlanManage.PageIndex = e.NewPageIndex;
        // Without the flag the grid keeps the full list bound in Page_Load, and only the page
        // index changes.
        if (ViewState["search"] != null)
        {
            PlanManage.DataSource = planobj.GetPlanBySearch(txtPlanname.Text.Trim(), Convert.ToInt32(txtPlantype.SelectedValue), txtBegindate.Text.Trim(), txtEnddate.Text.Trim(), txtCreater.Text.Trim(), txtAuthor.Text.Trim());
        }
        this.PlanManage.DataBind();
    }
}
