/*
 * Lists rows of the oaRewpuninf table in a grid, narrowed to a company, a department or a single
 * user, and switches to a single-record FormView when a theuid query value is given. A search
 * never filters in place: btnSearch_Click stores the scope kind in Session["type"] and redirects
 * with cpy, dept, u and from in the query string. Page_Load then restores the cascading drop-downs
 * from those values and picks GetInfo or GetAllInfo. Deletion reloads by redirect too, so each
 * list view is rebuilt from the URL and the session.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZenviVia.Model;
using ZenviVia.Data;
using System.Data.SqlClient;
using ZenviVia.Role;
using System.Data;

namespace ZenviVia.Web.SubModule.Info
{
    public partial class Rewpubinf : Page
    {
        protected UserAllow UserAllow1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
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
        protected System.Web.UI.WebControls.FormView FormView1;
        protected SqlDataSource SqlDataSource1;

        /// <summary>
        /// Scratch values for the search and add handlers; a new page object serves each request,
        /// so they carry nothing between postbacks.
        /// </summary>
        string sqlstr = "", sqlstr2 = "", sqlstr3 = "", thefrom = "";
        string ErrorMessage = "";
        DataAccess access = new DataAccess();
        /// <summary>
        /// 界面加载函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Restoring the cascading selections from the query string keeps the search choices
            // visible after the redirect made by btnSearch_Click.
            if (Request.QueryString["cpy"] != null)
            {
                this.CascadingDropDown1.SelectedValue = Request.QueryString["cpy"];
            }
            if (Request.QueryString["dept"] != null)
            {
                this.CascadingDropDown2.SelectedValue = Request.QueryString["dept"];

            }
            if (Request.QueryString["u"] != null)
            {
                this.CascadingDropDown3.SelectedValue = Request.QueryString["u"];
            }

            //具体信息查看
            if (!string.IsNullOrEmpty(Request.QueryString["theuid"]))
            {
                // With theuid set, the list and the delete button are hidden and the FormView's
                // data source receives the id as its theuid parameter.
                GridView1.Visible = false;
                FormView1.Visible = true;
                BtnDel.Visible = false;
                LblTitle.Text = "";
                SqlDataSource1.SelectParameters["theuid"].DefaultValue = Request.QueryString["theuid"];
            }
            else btnAdd.Attributes.Add("onclick ", "return   check2(); ");
            //初始化数据
            if (Request.QueryString["from"] != null)
            {
                // The data source is assigned on every request, postbacks included, so
                // GridView1_PageIndexChanging can call DataBind without querying again itself. A
                // missing Session["type"] converts to 0 and falls to the single-user branch of
                // GetInfo.
                this.GridView1.DataSource = GetInfo(Request.QueryString["from"], Convert.ToInt32(Session["type"]));
            }
            else this.GridView1.DataSource = GetAllInfo();
            btnSearch.Attributes.Add("onclick ", "return   check(); ");

            if (!IsPostBack)
            {
                // Binding only on the first request leaves postbacks to the grid's view state.
                this.GridView1.DataBind();


            }
        }
        /// <summary>
        /// 删除函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Del_Click(object sender, EventArgs e)
        {
            // Ids of the rows whose CheckMeet box is ticked are deleted from oaRewpuninf by their
            // id column; redirecting to the same URL then reloads the list with the same query
            // string.
            access.DeleteRows(Tools.GetIds("id", "CheckMeet", GridView1), "id", "oaRewpuninf");
            Response.Redirect(Request.Url.ToString());
        }
        /// <summary>
        /// 查询获取
        /// </summary>
        /// <returns></returns>
        protected DataSet GetInfo(string fromid, int flag)
        {
            string strWhere = "";
            // flag 1 is company scope, 2 is department scope and any other value is a single user
            // id, matching the Session["type"] values written by btnSearch_Click.
            if (flag == 1)
            {
                // Appending 0 keeps the IN list valid: an empty ID string gives in (0), and a
                // comma-ended one such as '3,7,' gives in (3,7,0). fromid must be numeric here,
                // since Convert.ToInt32 runs outside the try block.
                strWhere = " where b.userid in (" + new Company().GetUserIDsByCompanyID(Convert.ToInt32(fromid)) + "0)";
            }
            else if (flag == 2)
            {
                Department dep = new Department();
                string userids = dep.GetUserIDsByDeptID(Convert.ToInt32(fromid));
                // userids += 0 appends the character 0 to the string, doing the same job as the 0
                // added in the company branch.
                userids += 0;
                strWhere = " where b.userid in (" + userids + ")";
            }
            else strWhere = " where b.userid  = '" + (fromid ?? "").Replace("'", "''") + "'";
            // In the user branch fromid is compared as a quoted string with single quotes doubled,
            // and a null fromid compares against an empty string. The correlated subquery fills
            // username from oausers, and rows come newest id first.
            string sqlText = "select [id],[userid],(select a.truename from oausers a where a.userid =b.userid ) as [username], [rewpunname], [rewpuntype], [rewpundate] from [oaRewpuninf] b " + strWhere + " order by id desc";
            try
            {
                return access.getDataSet(sqlText, "oaRewpuninf");
            }
            catch (Exception ex)
            {
                // On a query error the message is kept and null is returned, leaving the grid with
                // no data source.
                ErrorMessage = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// 查询获取所有信
        /// </summary>
        /// <returns></returns>
        protected DataSet GetAllInfo()
        {
           
            // Same columns and order as GetInfo, with no WHERE clause.
            string sqlText = "select [id],[userid],(select a.truename from oausers a where a.userid =b.userid ) as [username], [rewpunname], [rewpuntype], [rewpundate] from [oaRewpuninf] b order by id desc";
            try
            {
                return access.getDataSet(sqlText, "oaRewpuninf");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// 控制界面翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // PageIndex must be set before DataBind; the data source was already set in Page_Load
            // for this postback.
            GridView1.PageIndex = e.NewPageIndex;
            GridView1.DataBind();
        }
        #region 搜索功能
        /// <summary>
        /// 搜索查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            sqlstr = DdlCompy.SelectedValue;
            sqlstr2 = DdlDept.SelectedValue;
            sqlstr3 = DropDownList3.SelectedValue;
            thefrom = DropDownList3.SelectedItem.Text;
            // An empty department means company scope, a user value of 0 or empty means department
            // scope, and otherwise the chosen user is the scope. The from value carries the id for
            // whichever scope is chosen.
            if (sqlstr2 == "")
            {

                Session["type"] = 1;
                Response.Redirect("Rewpubinf.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&from=" + sqlstr);
               
            }


            else if (sqlstr3 == "0" || sqlstr3 == "")
            {
                Session["type"] = 2;
                Response.Redirect("Rewpubinf.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&from=" + DdlDept.SelectedValue);

            }
            else { Session["type"] = 3; Response.Redirect("Rewpubinf.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&from=" + DropDownList3.SelectedValue); }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            sqlstr = DropDownList3.SelectedItem.Text;
            // The user's display text is kept in Session["muser"] and its value goes in the query
            // string. Response.Redirect ends the response, so the theuid check below runs only
            // when the selected user's text is empty.
            if (sqlstr != "")
            {
                Session["muser"] = sqlstr;
                Response.Redirect("Addrewpuninf.aspx?theuid=" + DropDownList3.SelectedValue);
            }
            if (Request.QueryString["theuid"] != null)
            {
                Response.Redirect("Addrewpuninf.aspx?theuid=" + Request.QueryString["theuid"]);
            }

        }
        #endregion

        protected void DdlCompy_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Session userid and PermitCode must both be set, since ToString is called on each;
            // departments bind with DepartmentName shown and DepartmentCode as the value.
            this.DdlDept.DataSource = Users.GetMyDept(Session["userid"].ToString(), "101", DdlCompy.SelectedValue, Session["PermitCode"].ToString());
            this.DdlDept.DataTextField = "DepartmentName";
            this.DdlDept.DataValueField = "DepartmentCode";
            this.DdlDept.DataBind();
        }


    }
}
