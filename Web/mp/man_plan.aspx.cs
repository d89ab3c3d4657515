/*
 * Lists the plans whose PlanManagerID is the session user, page by page through the data layer's
 * paging calls. It offers an optional search over name and content and deletes the ticked rows.
 * Two ViewState counts cache the total rows for the plain and the search list, and a value of 0
 * means "count again". The pager event rebinds whichever list the text box points to.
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
using ZenviVia.Plan;

public class man_plan : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected Button Button3;
    protected TextBox txtTitle;
    protected Button btnSearch;
    protected GridView GridViewPlan;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected Button Button2;



    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            // On first load, a non-null s query value starts the page in search mode with that
            // term.
            if (txtTitle.Text != "" || Request.QueryString["s"] != null)
            {
                txtTitle.Text = Request.QueryString["s"];
                // Resetting the count to 0 makes BindPostSearch recount for this term.
                ViewState["PlanTitleCount"] = 0;
                BindPostSearch(txtTitle.Text.Trim());

            }
            else
            {
                ViewState["PlanCount"] = 0;
                BindPost();
            }



        }


    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // A new search resets the count so a changed term is not shown with the previous total.
        ViewState["PlanTitleCount"] = 0;
        BindPostSearch(txtTitle.Text.Trim());

    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        DataAccess data = new DataAccess();
        data.DeleteRows(Tools.GetIds("PlanID", "CheckRow", GridViewPlan), "PlanID", "oaPlan");

            // Request.Url keeps the query string, so a search started from s is rebuilt after the
            // delete.
            Response.Redirect(Request.Url.ToString());
    }


    //搜索计划
    private void BindPostSearch(string searchtxt)
    {
        DataAccess data = new DataAccess();
        // Doubling quotes keeps the term inside the SQL literal, so O'Neil becomes O''Neil. A % or
        // _ in the term still acts as a LIKE wildcard.
        searchtxt = searchtxt.Replace("'", "''");
        string selectColumn = "PlanID,PlanName,PlanCompletedPercent,PlanStatus,PlanCreateTime,PlanCreaterId";
        string tableName = "oaPlan ";
        string where = "  PlanManagerID=" + Session["userid"].ToString() + " and (PlanName like '%" + searchtxt + "%' or PlanContent like '%" + searchtxt + "%' )";

        // Because 0 means "count again", an empty result is recounted on every page change.
        if (Convert.ToInt32(ViewState["PlanTitleCount"]) == 0)
        {
            ViewState["PlanTitleCount"] = data.RunProcPageCount(tableName, "PlanID", "0", where);
        }

        AspNetPager1.RecordCount = Convert.ToInt32(ViewState["PlanTitleCount"]);
        if (Convert.ToInt32(ViewState["PlanTitleCount"]) == 0)
        {
            // The delete button is hidden when there is nothing to delete.
            Button2.Visible = false;

        }
        // Only the pager's current page, of the pager's page size, is read and bound.
        GridViewPlan.DataSource = data.RunProcPageList("oaPlan", selectColumn, AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "PlanID", "0", "1", where);
        GridViewPlan.DataBind();

    }

  

    private void BindPost()
    {
        DataAccess data = new DataAccess();
        string selectColumn = "PlanID,PlanName,PlanCompletedPercent,PlanStatus,PlanCreateTime,PlanCreaterId";
        string tableName = "oaPlan ";
        string where = "  PlanManagerID=" + Session["userid"].ToString();
        if (Convert.ToInt32(ViewState["PlanCount"]) == 0)
        {
            ViewState["PlanCount"] = data.RunProcPageCount(tableName, "PlanID", "0", where);
        }
        AspNetPager1.RecordCount = Convert.ToInt32(ViewState["PlanCount"]);
        if (Convert.ToInt32(ViewState["PlanCount"]) == 0)
        {
            Button2.Visible = false;
        }
        GridViewPlan.DataSource = data.RunProcPageList("oaPlan", selectColumn, AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "PlanID", "0", "1", where);
        GridViewPlan.DataBind();

    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // The text box decides which list pages, so a term in the box pages the search results.
        if (txtTitle.Text != "")
        {
            BindPostSearch(txtTitle.Text.Trim());
        }
        else
        {
            BindPost();
        }
    }



    //是否完成
    protected string IsFinal(object f)
    {
        // Only "1" counts as complete; any other value gives the other label.
        if (f.ToString() == "1")
        {
            return "完成";
        }
        else
        {
            return "未完成";
        }
    }

    //是否重要
    protected string IsImport(object f)
    {
        // Only "1" counts as important; anything else is shown as ordinary.
        if (f.ToString() == "1")
        {
            return "重要";
        }
        else
        {
            return "一般";
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        Response.Redirect("../plan/plan_first.aspx");
    }
}
