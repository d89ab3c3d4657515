/*
 * Lists job-change records from oaChangjob with each user's true name, filtered by a company,
 * department or single user chosen through three cascading drop-downs. It also deletes checked
 * rows and leads to the add page. A search posts back, stores a filter kind in Session["type"] (1
 * company, 2 department, 3 user) and redirects with the selections and a from value in the query
 * string. Page_Load then restores the drop-downs and binds the grid through GetInfo. When theuid
 * is given, the grid is hidden and a FormView bound through SqlDataSource1 is shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Role;
using ZenviVia.Data;
using System.ComponentModel;
using ZenviVia.Web;

namespace ZenviVia.Web.SubModule.Info
{
    public class JobChanginf : System.Web.UI.Page
    {
        protected UserAllow UserAllow1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected DropDownList DdlCompy;
        protected DropDownList DdlDept;
        protected DropDownList DropDownList3;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown1;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown2;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown3;
        protected Button btnSearch;
        protected Button btnAdd;
        protected GridView GridView1;
        protected Button BtnDel;
        protected Label LblTitle;
        protected FormView FormView1;
        protected SqlDataSource SqlDataSource1;

        #region 变量定义
        /// <summary>
        /// These fields live for one request only; btnSearch_Click and btnAdd_Click fill them just
        /// before redirecting.
        /// </summary>
        string sqlstr = "";
        string sqlstr2 = "";
        string sqlstr3 = "";
        string thefrom = "";
        string ErrorMessage = "";
        DataAccess access = new DataAccess();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Restoring the cascading values from the query string keeps the selections made
            // before the search redirect.
            if (Request.QueryString["cpy"] != null)
                this.CascadingDropDown1.SelectedValue = Request.QueryString["cpy"];

            if (Request.QueryString["dept"] != null)
                this.CascadingDropDown2.SelectedValue = Request.QueryString["dept"];

            if (Request.QueryString["u"] != null)
                this.CascadingDropDown3.SelectedValue = Request.QueryString["u"];

            // Single-user mode: the FormView shows one user's record through the theuid select
            // parameter. The add button's client check is attached only in list mode.
            if (!string.IsNullOrEmpty(Request.QueryString["theuid"]))
              {
                GridView1.Visible = false;
                FormView1.Visible = true;
                BtnDel.Visible = false;
                LblTitle.Text = "";
                SqlDataSource1.SelectParameters["theuid"].DefaultValue = Request.QueryString["theuid"];
              }
            else
              {
                btnAdd.Attributes.Add("onclick ", "return   check2(); ");
              }
                

            // The data source is set on every request so that paging postbacks can rebind;
            // DataBind runs here only on first load. A missing Session["type"] converts to 0,
            // which GetInfo handles like kind 3.
            if (Request.QueryString["from"] != null)
              {
                GridView1.DataSource = GetInfo(Request.QueryString["from"], Convert.ToInt32(Session["type"]));
              }
            else {
                GridView1.DataSource = GetAllInfo();
            }
            btnSearch.Attributes.Add("onclick ", "return   check(); ");
            if (!IsPostBack)
            {
                this.GridView1.DataBind();
            }
        }

        protected void Del_Click(object sender, EventArgs e)
        {
            // Ids are read from the grid using the id field and the CheckMeet control. Redirecting
            // to the current URL reloads the list without the deleted rows.
            access.DeleteRows(Tools.GetIds("id", "CheckMeet", GridView1), "id", "oaChangjob");
            Response.Redirect(Request.Url.ToString());
        }

        /// <summary>
        /// Builds a WHERE clause on b.userid according to flag and runs the query. If the query
        /// throws, it returns null and keeps the message in ErrorMessage.
        /// </summary>
        protected DataSet GetInfo(string fromid, int flag)
        {
            string strSQL = "";
            if (flag == 1)
            {
                // A literal 0 is appended to close the IN list; if the call returns '3,7,', the
                // clause becomes 'in (3,7,0)'.
                strSQL = " where b.userid in (" + new Company().GetUserIDsByCompanyID(Convert.ToInt32(fromid)) + "0)";
            }
            else if (flag == 2)
            {
                Department dm = new Department();
                string strSQL2 = dm.GetUserIDsByDeptID(Convert.ToInt32(fromid));
                // Adding the int 0 to a string appends the character '0', the same closing as the
                // company branch.
                strSQL2 = strSQL2 + 0;
                strSQL = " where b.userid in (" + strSQL2 + ")";
            }
            else
              {
                // Any other flag compares against one quoted user id; quotes are doubled and a
                // null becomes an empty string.
                strSQL = " where b.userid  = '" + (fromid ?? "").Replace("'", "''") + "'";
              }

            // The correlated subquery gives a null username when no oausers row matches, rather
            // than dropping the record. Rows are listed newest id first.
            string strSQL1 = "select [id],[userid],(select a.truename from oausers a where a.userid =b.userid ) as [username], [oldjob], [changjob], [changdate] from [oaChangjob] b " + strSQL + " order by id desc";

            try
            {
                return access.getDataSet(strSQL1, "oaChangjob");
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                return null;
            }
        }

        protected DataSet GetAllInfo()
        {
            // Unfiltered list used when the query string has no from value.
            string strSQL1 = "select [id],[userid],(select a.truename from oausers a where a.userid =b.userid ) as [username], [oldjob], [changjob], [changdate] from [oaChangjob] b order by id desc";

            try
            {
                return access.getDataSet(strSQL1, "oaChangjob");
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                return null;
            }
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The source was set in Page_Load, so rebinding after changing the index shows the new
            // page.
            GridView1.PageIndex = e.NewPageIndex;
            GridView1.DataBind();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.sqlstr = this.DdlCompy.SelectedValue;
            this.sqlstr2 = this.DdlDept.SelectedValue;
            this.sqlstr3 = this.DropDownList3.SelectedValue;
            this.thefrom = this.DropDownList3.SelectedItem.Text;
            // An empty department means company scope. A department with user '0' or empty means
            // department scope. Anything else is a single user. The from value is the company
            // value, department value or user value respectively.
            if (sqlstr2 == "")
            {
                Session["type"] = 1;
                Response.Redirect("JobChanginf.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&from=" + sqlstr);
            }
            else if (sqlstr3 == "0" || sqlstr3 == "")
            {
                Session["type"] = 2;
                Response.Redirect("JobChanginf.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&from=" + DdlDept.SelectedValue);
            }
            else {
                Session["type"] = 3;
                Response.Redirect("JobChanginf.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&from=" + DropDownList3.SelectedValue);
            }
        }
        /// <summary>
        /// Goes to the add page for the drop-down user when its text is non-empty, otherwise for
        /// theuid from the query string. Response.Redirect ends the request by default, so the
        /// second redirect runs only if the first was skipped.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            this.sqlstr = DropDownList3.SelectedItem.Text;
            if (sqlstr != "")
            {
                Session["muser"] = sqlstr;
                Response.Redirect("AddChangeJob.aspx?theuid=" + DropDownList3.SelectedValue);
            }
            if (Request.QueryString["theuid"] != null && Request.QueryString["theuid"] != String.Empty)
            {
                Response.Redirect("AddChangeJob.aspx?theuid=" + Request.QueryString["theuid"]);
            }
        }

        protected void DdlCompy_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refills the department list for the chosen company using the session user id and
            // permission code. Both must be in session, or ToString throws a
            // NullReferenceException.
            DdlDept.DataSource = Users.GetMyDept(Session["userid"].ToString(), "101", DdlCompy.SelectedValue, Session["PermitCode"].ToString());
            DdlDept.DataTextField = "DepartmentName";         //部门名称
            DdlDept.DataValueField = "DepartmentCode";        //显示部门编码
            DdlDept.DataBind();
        }
    }
}
