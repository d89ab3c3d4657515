/*
 * Lists roles in a paged grid, either by a year and month from two dropdowns, by subject text, or
 * all of them, through the RoleClass instance in rl. Each search button stores its mode in
 * ViewState["search"], so paging reloads the same list. Before any button is clicked, the mode is
 * unset and paging shows the full list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Roles;
using ZenviVia.Role;

namespace ZenviVia.Web.role
{
    public class list : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected DropDownList DdlYear;
        protected DropDownList DdlMonth;
        protected Button btnSearchByDate;
        protected TextBox txtSltTitle;
        protected Button btnSearchBySubject;
        protected GridView RoleGridView;

        RoleClass rl = new RoleClass();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Tools.SetPageDate sets up the two dropdowns before their selections are compared
                // with today.
                Tools.SetPageDate(DdlYear, DdlMonth);
                // The comparison uses strings, so the month must appear as "3" rather than "03". A
                // value "03" would count as a different month and select the date list.
                if (DdlYear.SelectedValue != DateTime.Now.Year.ToString() || DdlMonth.SelectedValue != DateTime.Now.Month.ToString())
                {
                    RoleGridView.DataSource = rl.GetRoleDate(Convert.ToInt32(DdlYear.SelectedValue), Convert.ToInt32(DdlMonth.SelectedValue));
                }
                else if (txtSltTitle.Text != "")
                {
                    RoleGridView.DataSource = rl.GetRoleTxt(txtSltTitle.Text);
                }
                else
                {
                    RoleGridView.DataSource = rl.GetRole();
                }
                RoleGridView.DataBind();
            }
        }

        protected void btnSearchByDate_Click(object sender, EventArgs e)
        {
            ViewState["search"] = "date";
            RoleGridView.DataSource = rl.GetRoleDate(Convert.ToInt32(DdlYear.SelectedValue), Convert.ToInt32(DdlMonth.SelectedValue));
            RoleGridView.DataBind();
        }
        protected void btnSearchBySubject_Click(object sender, EventArgs e)
        {
            ViewState["search"] = "subject";
            RoleGridView.DataSource = rl.GetRoleTxt(txtSltTitle.Text);
            RoleGridView.DataBind();
        }
        protected void RoleGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            RoleGridView.PageIndex = e.NewPageIndex;
            // With no search stored, paging falls to the full list, even if Page_Load showed the
            // date list.
            if ((string)ViewState["search"] == "date")
            {
                RoleGridView.DataSource = rl.GetRoleDate(Convert.ToInt32(DdlYear.SelectedValue), Convert.ToInt32(DdlMonth.SelectedValue));
            }
            else if ((string)ViewState["search"] == "subject")
            {
                RoleGridView.DataSource = rl.GetRoleTxt(txtSltTitle.Text);
            }
            else
            {
                RoleGridView.DataSource = rl.GetRole();
            }
            RoleGridView.DataBind();
        }
        /// <summary>
        /// Exposes Addon.GetAddonIconByMainID as a public member of the page instance.
        /// </summary>
        public string GetAddonIconByMainID(int id)
        {
            return Addon.GetAddonIconByMainID(id);
        }
    }
}
