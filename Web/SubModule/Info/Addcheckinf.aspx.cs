/*
 * Adds or edits one user's check record in oaCheckinf through a FormView bound to SqlDataSource1,
 * and deletes one on request. The query string picks the mode: id with action=del deletes, id
 * alone opens the record in edit mode, and theuid either redirects to that user's existing record
 * or prepares an insert. Before saving, the FormView events put the true name of the current user,
 * looked up from Session["userid"], into the data source parameters. After saving, they redirect
 * to Checkinf.aspx for the record's user.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Web.SubModule.Info
{
    public class Addcheckinf : System.Web.UI.Page
    {
        protected UserAllow UserAllow1;
        protected HtmlForm form1;
        protected Label username;
        protected FormView FormViewInformation;
        protected SqlDataSource SqlDataSource1;

        DataAccess data = new DataAccess();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    if (Request.QueryString["action"] == "del")
                    {
                        // Response.End after the alert stops the request here, so the edit lookup
                        // below never runs for a deleted id.
                        data.DeleteRow(Request.QueryString["id"], "id", "oaCheckinf");
                        Response.Write("<script type='text/javascript'>alert('删除成功');window.location.href='Checkinf.aspx';</script>");
                        Response.End();
                    }
                    // Converting the id to int keeps the subquery numeric. The name read is the
                    // record owner's true name from oausers.
                    string sql = "select Truename from oausers where userid=(select userid from oaCheckinf where id = " + Convert.ToInt32(Request.QueryString["id"]) + ")";
                    DataSet ds = data.getDataSet(sql, "oaCheckinf");
                    this.Title = "编辑" + ds.Tables[0].Rows[0][0].ToString() + "的考核信息";
                    this.username.Text = ds.Tables[0].Rows[0][0].ToString();
                    this.FormViewInformation.DefaultMode = FormViewMode.Edit;
                }


                if (Request.QueryString["theuid"] != null && Request.QueryString["theuid"] != string.Empty)
                {
                    string sql = "SELECT id FROM oaCheckinf where userid = '" + Request.QueryString["theuid"].Replace("'", "''") + "'";
                    DataSet ds = data.getDataSet(sql, "oaCheckinf");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // If the user already has a record, the page reloads with its id and takes
                        // the edit path above instead of adding a second record.
                        Response.Redirect("Addcheckinf.aspx?id=" + ds.Tables[0].Rows[0][0]);
                    }
                    else
                    {
                        this.username.Text = Session["muser"].ToString();
                        this.Title = "增加" + Session["muser"].ToString() + "的考核档案";
                    }
                }
                TextBox tb = (TextBox)this.FormViewInformation.FindControl("checkdate");
                // The checkdate box inside the FormView calls the client-side triggertime function
                // when clicked.
                tb.Attributes.Add("onclick", "triggertime()");
            }
        }
        protected void Fv_OnItemUpdating(object sender, EventArgs e)
        {
            string sql = "SELECT Truename FROM oaUsers where UserID = " + Convert.ToInt32(Session["userid"]);
            DataSet ds = data.getDataSet(sql, "oaUsers");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // If the current user is not found in oaUsers, these parameters are left
                // unchanged.
                SqlDataSource1.UpdateParameters["updatename"].DefaultValue = ds.Tables[0].Rows[0][0].ToString();
                SqlDataSource1.UpdateParameters["updatedate"].DefaultValue = DateTime.Now.ToString();
            }
        }
        protected void FV_OnItemInserting(object sender, EventArgs e)
        {
            string sql = "SELECT Truename FROM oaUsers where UserID = " + Convert.ToInt32(Session["userid"]);
            DataSet ds = data.getDataSet(sql, "oaUsers");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The new record is tied to the user in theuid, so inserting requires that query
                // value to be present.
                SqlDataSource1.InsertParameters["userid"].DefaultValue = Request.QueryString["theuid"].ToString();
                SqlDataSource1.InsertParameters["recname"].DefaultValue = ds.Tables[0].Rows[0][0].ToString();
            }
        }


        protected void Fv_OnItemUpdated(object sender, EventArgs e)
        {
            // The record's userid is read back so that the list opens for the same user after
            // editing.
            string sql = "SELECT userid FROM oaCheckinf where id = " + Convert.ToInt32(Request.QueryString["id"]);
            DataSet ds = data.getDataSet(sql, "oaCheckinf");
            Response.Redirect("Checkinf.aspx?theuid=" + ds.Tables[0].Rows[0][0].ToString());
        }
        protected void FV_OnItemInserted(object sender, EventArgs e)
        {
            Response.Redirect("Checkinf.aspx?theuid=" + Request.QueryString["theuid"]);
        }
    }
}
