/*
 * Shows one blog entry picked by the integer "id" query value, with a paged list of its comments
 * and a comment form. On first load it adds one to the entry's view counter and loads the entry
 * joined to its author's true name. It then hides or shows parts of the page from the entry's
 * flags and the session userid. BlogData fills the comment list; first load and AspNetPager1 page
 * changes both call it with the same blog_id filter, and the comment total is kept in ViewState so
 * only the first call asks for it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Web.Blog.Pages
{
    public partial class BlogEntry : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip this block, so the view counter rises once per fresh visit and not
            // when paging or posting a comment.
            if (!IsPostBack)
            {
                DataAccess da = new DataAccess();
                da.UpdateRow("update oaBlogEntries set num=num+1 where ([id] = " + Convert.ToInt32(Request.QueryString["id"]) + ") ");
                DataSet ds = da.getDataSet("SELECT b.*,u.truename FROM [oaBlogEntries]  b  inner join oausers u on u.userid=b.author_id WHERE  (b.[id] = " + Convert.ToInt32(Request.QueryString["id"]) + ") ");
                FormView1.DataSource = ds.Tables[0];
                FormView1.DataBind();
                // Reads Rows[0], so the id must match an existing entry. Comments are shown only
                // when allowcomments converts to the text "True".
                if (ds.Tables[0].Rows[0]["allowcomments"].ToString() != "True")
                {
                    FormView2.Visible = false;
                }
                // A private entry is hidden from everyone except its logged-in author. The author
                // test compares author_id and the session userid as strings.
                if (ds.Tables[0].Rows[0]["markprivate"].ToString() == "True" && (Session["userid"] == null || ds.Tables[0].Rows[0]["author_id"].ToString() != Session["userid"].ToString()))
                {
                    FormView1.Visible = false;
                    FormView2.Visible = false;
                    Label1.Text = "文章还未发布，暂时不能查看。";
                }

                if (Session["userid"] != null)
                {
                    // Only the author sees editpanel. The cast expects FormView1's template to
                    // contain a control with that id.
                    if (ds.Tables[0].Rows[0]["author_id"].ToString() == Session["userid"].ToString())
                    {
                         ((HtmlControl )this.FormView1.FindControl("editpanel")).Visible=true; 
                    }
                }

                TextBox author = (TextBox)FormView2.FindControl("authorTextBox");
                if (author != null && Session["userid"] != null)
                {
                    author.Text = Users.UserGetTrueName(Session["userid"].ToString());
                }
                this.Title = ds.Tables[0].Rows[0]["title"].ToString();
                BlogData(" blog_id = " + Convert.ToInt32(Request.QueryString["id"]));
            }
        }

        protected void FormView2_OnItemInserted(object sender, EventArgs e)
        {
            // Redirecting to the same URL reloads the entry as a non-postback request, so the new
            // comment is listed and the comment count is fetched again.
            Response.Redirect(Request.Url.ToString(), true);
        }

        protected void BlogData(string whstr)
        {
            DataAccess da = new DataAccess();
            // A missing or zero ViewState value triggers the count query. After that, postbacks on
            // this page reuse the stored total.
            if (Convert.ToInt32(this.ViewState["oaBlogComments"]) == 0)
            {
                this.ViewState["oaBlogComments"] = da.RunProcPageCount("oaBlogComments  ", "id", "0", whstr);
            }
            AspNetPager1.RecordCount = Convert.ToInt32(this.ViewState["oaBlogComments"]);
            DataList1.DataSource = da.RunProcPageList("oaBlogComments", "[author], [datemodified], [body], [id]", AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "id", "0", "1", whstr);
            DataList1.DataBind();
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BlogData(" blog_id = " + Convert.ToInt32(Request.QueryString["id"]));
        }
    }
}
