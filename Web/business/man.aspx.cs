/*
 * Lists the session user's business records in a paged grid, with search by year, month and day or
 * by subject. Page_Load binds the full list on every request, and the search and paging handlers
 * then rebind. ViewState["search"] records the last search kind so that a page change reapplies
 * it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Role;
using ZenviVia.Businesses;

namespace ZenviVia.Web.business
{
    public partial class man : System.Web.UI.Page
    {
        private Business bus = new Business();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            // The date lists are filled only on the first request, so selections survive
            // postbacks.
            ZenviVia.Role.Tools.SetPageDate(DdlYear, DdlMonth);
            ZenviVia.Role.Tools.SetPageDay(DdlDay);
            }
            // Runs on postbacks too, before the event handlers, so a handler's rebind replaces
            // this full list.
            grvBusinesses.DataSource = bus.GetBusinesses(Convert.ToInt32(Session["userid"]));
            grvBusinesses.DataBind();
        }
        protected void grvBusinesses_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            grvBusinesses.PageIndex = e.NewPageIndex;
            // With no search recorded, neither branch runs and DataBind reuses the full list set
            // in Page_Load.
            if ((string)ViewState["search"] == "date")
            {
                grvBusinesses.DataSource = bus.GetBusinessesBySearch (DdlYear.SelectedValue, DdlMonth.SelectedValue, DdlDay.SelectedValue, Convert.ToInt32(Session["userid"]));
            }
            else if ((string)ViewState["search"] == "subject")
            {
                grvBusinesses.DataSource = bus.GetBusinessesBySearch(subject.Text.Trim(), Convert.ToInt32(Session["userid"]));
            }
            grvBusinesses.DataBind();
        }
        protected void btnSearchByDate_Click(object sender, EventArgs e)
        {
            // The search kind is recorded before binding so the paging handler can repeat this
            // query.
            ViewState["search"] = "date";
            grvBusinesses.DataSource = bus.GetBusinessesBySearch (DdlYear.SelectedValue, DdlMonth.SelectedValue, DdlDay.SelectedValue, Convert.ToInt32(Session["userid"]));
            grvBusinesses.DataBind();
        }
        protected void btnSearchBySubject_Click(object sender, EventArgs e)
        {
            ViewState["search"] = "subject";
            grvBusinesses.DataSource = bus.GetBusinessesBySearch(subject.Text.Trim(), Convert.ToInt32(Session["userid"]));
            grvBusinesses.DataBind();
        }
    }
}
