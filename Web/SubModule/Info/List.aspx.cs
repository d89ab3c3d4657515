/*
 * Lists personnel information records from oaInformation joined to users and positions, ordered by
 * position order and then true name. The search works like the job-change list: a filter kind goes
 * into Session["type"] and the page redirects with the selections. Page_Load restores the
 * drop-downs. When a from value is present, it adds a delete button and binds the rows from
 * GetInfo; otherwise it binds all rows with a non-empty Name. The add button leads to New.aspx for
 * the chosen user.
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
using ZenviVia.Web;

namespace ZenviVia.Web.SubModule.Info
{
    public class List : System.Web.UI.Page
    {
        protected UserAllow UserAllow1;
        protected HtmlForm Form1;
        protected ScriptManager ScriptManager1;
        protected DropDownList DdlCompy;
        protected DropDownList DdlDept;
        protected DropDownList DropDownList3;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown1;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown2;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown3;
        protected Button Button2;
        protected Button btnAdd;
        protected GridView GridView1;
        protected PlaceHolder PlaceHolder1;

        #region 变量定义
        string sqlstr = "";
        string sqlstr2 = "";
        string sqlstr3 = "";
        string thefrom = "";
        string ErrorMessage = "";
        DataAccess access = new DataAccess();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["cpy"] != null)
                this.CascadingDropDown1.SelectedValue = Request.QueryString["cpy"];

            if (Request.QueryString["dept"] != null)
                this.CascadingDropDown2.SelectedValue = Request.QueryString["dept"];

            if (Request.QueryString["u"] != null)
                this.CascadingDropDown3.SelectedValue = Request.QueryString["u"];

            // The add button's client check is attached only when no theuid is given.
            if (string.IsNullOrEmpty(Request.QueryString["theuid"]))
            btnAdd.Attributes.Add("onclick ", "return   check2(); ");

            // The delete button is created on every request that has a from value, postbacks
            // included, so its Click handler is wired again before events fire. Without that, the
            // click would never reach Del_Click. The button exists only in filtered mode.
            if (Request.QueryString["from"] != null)
            {
                GridView1.Visible = true;
                Button bt1 = new Button();
                bt1.ID = "Button1";
                bt1.Text = "删除";
                bt1.Click += new EventHandler(this.Del_Click);
                bt1.OnClientClick = "javascript:return confirm('确定要删除所选档案吗?');";
                this.PlaceHolder1.Controls.Add(bt1);
                

                // A missing Session["type"] converts to 0 and falls to the single-user branch of
                // GetInfo.
                GridView1.DataSource = GetInfo(Request.QueryString["from"], Convert.ToInt32(Session["type"]));
            }
            else
            {
                GridView1.Visible = true;
                GridView1.DataSource = GetAllInfo();
            }
            Button2.Attributes.Add("onclick ", "return   check(); ");
            if (!IsPostBack)
            {
                this.GridView1.DataBind();           
            }
        }

        protected void Del_Click(object sender, EventArgs e)
        {
            // Deletes by InfoID from oaInformation, using the rows picked through the CheckMeet
            // control, then reloads the current URL.
            access.DeleteRows(Tools.GetIds("InfoID", "CheckMeet", GridView1), "InfoID", "oaInformation");
            Response.Redirect(Request.Url.ToString());
        }

        protected DataSet GetInfo(string fromid, int flag)
        {
            string strSQL = "";
            string strSQL1 = "";
            if (flag == 1)
            {
                // The company id list gets a literal 0 to close the IN list; '3,7,' becomes 'in
                // (3,7,0)'.
                strSQL = " where info.userid in (" + new Company().GetUserIDsByCompanyID(Convert.ToInt32(fromid)) + "0)";
            }
            else if (flag == 2)
            {
                // Department scope matches the Bumen text with LIKE, so from holds the
                // department's display name here. A name contained in a longer one also matches;
                // for example, 'Sales' matches 'Sales East'.
                strSQL = " where Bumen like '%" + (fromid ?? "").Replace("'", "''") + "%'";
            }
            else {
                // User scope compares info.userid with the quoted id, with quotes doubled and null
                // treated as empty.
                strSQL = " where info.userid  = '" + (fromid ?? "").Replace("'", "''") + "'";
            }

            // The inner joins drop any information row whose user has no position link. A user
            // holding several positions appears once per position.
            strSQL1 = "select [InfoID], [ItemNo], [Name], [Bumen], [zhiwu] from [oaInformation] as info inner join oausers as u on u.userid=info.userid inner join oaptpositionuser as pu on pu.userid=u.userid inner join oaptposition as p on p.positioncode=pu.positioncode  " + strSQL + "  order by p.positionorder ,u.truename ";

            try
            {
                return access.getDataSet(strSQL1, "oaInformation");
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                return null;
            }
        }

        protected DataSet GetAllInfo()
        {
            // Rows with an empty Name are excluded. A null Name is excluded too, because the
            // comparison evaluates to unknown.
            string strSQL1 = "select [InfoID], [ItemNo], [Name], [Bumen], [zhiwu] from [oaInformation] as info inner join oausers as u on u.userid=info.userid inner join oaptpositionuser as pu on pu.userid=u.userid inner join oaptposition as p on p.positioncode=pu.positioncode WHERE [Name]!=''  order by p.positionorder ,u.truename ";
          
            try
            {
                return access.getDataSet(strSQL1, "oaInformation");
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                return null;
            }
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The source set in Page_Load is rebound at the new index.
            GridView1.PageIndex = e.NewPageIndex;
            GridView1.DataBind();
        }

        /// <summary>
        /// Department scope here passes the department's display text as from, because GetInfo
        /// matches it against Bumen by name.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.sqlstr = this.DdlCompy.SelectedValue;
            this.sqlstr2 = this.DdlDept.SelectedValue;
            this.sqlstr3 = this.DropDownList3.SelectedValue;
            this.thefrom = this.DropDownList3.SelectedItem.Text;

            if (sqlstr2 == "")
            {
                Session["type"] = 1;
                Response.Redirect("List.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&from=" + sqlstr);
            }
            else if (sqlstr3 == "0" || sqlstr3 == "")
            {
                Session["type"] = 2;
                Response.Redirect("List.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&from=" + DdlDept.SelectedItem.Text);
            }
            else {
                Session["type"] = 3;
                Response.Redirect("List.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&from=" + sqlstr3);
            }
        }
        /// <summary>
        /// Goes to New.aspx for the drop-down user when one is picked, otherwise for theuid from
        /// the query string.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            this.sqlstr = DropDownList3.SelectedItem.Text;
            if (sqlstr != "")
            {
                Session["muser"] = sqlstr;
                Response.Redirect("New.aspx?theuid=" + DropDownList3.SelectedValue);
            }
            if (Request.QueryString["theuid"] != null && Request.QueryString["theuid"] != String.Empty)
            {
                Response.Redirect("New.aspx?theuid=" + Request.QueryString["theuid"]);
            }
        }
    }
}
