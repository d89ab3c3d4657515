/*
 * Edits a job-change record in oaChangjob through a FormView bound to SqlDataSource1. On first
 * load, an id with action=del deletes the row; an id alone switches the FormView to edit mode and
 * titles the page with the owner's true name. A theuid redirects to that user's existing record,
 * or else prepares an insert named from Session["muser"]. Before each write, handlers fill
 * data-source parameters with the session user's true name; after each write they return to
 * JobChanginf.aspx for the same user.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZenviVia.Role;
using ZenviVia.Data;

namespace ZenviVia.Web.SubModule.Info
{
    public partial class AddChangeJob : System.Web.UI.Page
    {
        DataAccess data = new DataAccess();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    if (Request.QueryString["action"] == "del")
                    {
                        data.DeleteRow(Request.QueryString["id"], "id", "oaChangjob");
                        Response.Write("<script type='text/javascript'>alert('删除成功');window.location.href='JobChanginf.aspx';</script>");
                        // Ending the response here keeps the lookup below from running against the
                        // row that was just deleted.
                        Response.End();
                    }
                    // int.Parse rejects a non-numeric id before the SQL text is built, and Rows[0]
                    // requires that the id matches an existing row.
                    string sql = "select Truename from oausers where userid=(select userid from oaChangjob where id= " + int.Parse(Request.QueryString["id"]) + ")";
                    DataSet ds = data.getDataSet(sql, "oaChangjob");
                    Title = "编辑" + ds.Tables[0].Rows[0][0].ToString() + "的职位变动信息";
                    username.Text = ds.Tables[0].Rows[0][0].ToString();
                    FormViewInformation.DefaultMode = FormViewMode.Edit;
                }
                // When the user already has a record, only the first matching row's id is used,
                // and the page reopens in edit mode for it.
                if (Request.QueryString["theuid"] != null && Request.QueryString["theuid"] != string.Empty)
                {
                    
                    string sql = "SELECT id FROM oaChangjob where userid = " + int.Parse(Request.QueryString["theuid"]);
                    DataSet ds = data.getDataSet(sql, "oaChangjob");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        Response.Redirect("AddChangeJob.aspx?id=" + ds.Tables[0].Rows[0][0]);
                    }
                    else
                    {
                        username.Text = Session["muser"].ToString();
                        Title = "增加" + Session["muser"].ToString() + "的职位变动信息";
                    }                    
                }
                // Runs on every first load, so the FormView must contain a changdate TextBox in
                // its current mode; clicking it calls the client-side triggertime function.
                TextBox tb = (TextBox)FormViewInformation.FindControl("changdate");
                tb.Attributes.Add("onclick", "triggertime()");
            }
        }
        protected void Fv_OnItemUpdating(object sender, EventArgs e)
        {
            string sql = "SELECT Truename FROM oaUsers where UserID = " + Convert.ToInt32(Session["userid"]);
            DataSet ds = data.getDataSet(sql, "oaUsers");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // If the session user is not found in oaUsers, neither parameter is set here and
                // the update proceeds with the parameters' existing defaults.
                SqlDataSource1.UpdateParameters["updateusername"].DefaultValue = ds.Tables[0].Rows[0][0].ToString();
                SqlDataSource1.UpdateParameters["updatetime"].DefaultValue = DateTime.Now.ToString();
            }
        }

        protected void Fv_OnItemInserting(object sender, EventArgs e)
        {
            string sql = "SELECT Truename FROM oaUsers where UserID = " + Convert.ToInt32(Session["userid"]);
            DataSet ds = data.getDataSet(sql, "oaUsers");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The new row's userid comes straight from theuid, so an insert needs theuid in
                // the query string.
                SqlDataSource1.InsertParameters["userid"].DefaultValue = Request.QueryString["theuid"].ToString();
                SqlDataSource1.InsertParameters["recusername"].DefaultValue = ds.Tables[0].Rows[0][0].ToString();   
            }
        }

        protected void Fv_OnItemUpdated(object sender, EventArgs e)
        {
            string sql = "SELECT userid FROM oaChangjob where id = " + int.Parse(Request.QueryString["id"]);
            DataSet ds = data.getDataSet(sql, "oaChangjob");
            Response.Redirect("JobChanginf.aspx?theuid=" + ds.Tables[0].Rows[0][0].ToString());
        }

        protected void FV_OnItemInserted(object sender, EventArgs e)
        {
            Response.Redirect("JobChanginf.aspx?theuid=" + Request.QueryString["theuid"]);
        }
    }
}
