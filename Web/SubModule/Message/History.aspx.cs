/*
 * Shows message history in modes chosen by query keys that each carry the session user id: uid,
 * usid, or both. With both keys and uid matching the session user, the grid switches to
 * SqlDataSource2. A single uid or usid that differs from the session user redirects to the main
 * page. Grid columns are hidden per mode. The buttons reload the page in each mode. Checked rows
 * can be deleted. ShowTopic and IsView format grid cells.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Role;

namespace ZenviVia.Web.SubModule.Message
{
    public partial class History : System.Web.UI.Page
    {
        /// <summary>
        /// 浏览消息历史记录
        /// </summary>
        private SMS smsbox = new SMS();
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                // With both keys present, only uid is compared to the session user. The else-if
                // below is skipped, so usid is not checked in this case.
                if (Request.QueryString["uid"] != null && Request.QueryString["usid"] != null)
                {
                    if (Session["userid"].ToString() == Request.QueryString["uid"])
                    {
                        this.GridViewHis.DataSourceID = "SqlDataSource2";
                    }
                }
                else if (Request.QueryString["uid"] != null && Session["userid"].ToString() != Request.QueryString["uid"]
                    || Request.QueryString["usid"] != null && Session["userid"].ToString() != Request.QueryString["usid"])
                {
                    // Reached only when just one of the two keys is present and its value differs
                    // from the session user.
                    Response.Redirect("/Main_Default.aspx");
                }
                if (Request.QueryString["uid"] != null && Request.QueryString["usid"] == null)
                {
                    // Hides columns by index, so reordering the grid's columns in markup changes
                    // which one is hidden in each single-key mode.
                    GridViewHis.Columns[2].Visible = false;
                }
                if (Request.QueryString["usid"] != null && Request.QueryString["uid"] == null)
                {
                    GridViewHis.Columns[1].Visible = false;
                }
                // The delete button is shown only when the grid already reports rows at this point
                // of Page_Load.
                if (GridViewHis.Rows.Count != 0)
                {
                    Button5.Visible = true;
                }
            }
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect("History.aspx?uid=" + Session["userid"].ToString());
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            Response.Redirect("History.aspx?usid=" + Session["userid"].ToString());
        }
        protected void Button4_Click(object sender, EventArgs e)
        {
            Response.Redirect("History.aspx?tuid=" + Session["userid"].ToString());
        }
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Opens the two-key mode, using the first data key of the selected row as usid.
            Response.Redirect("History.aspx?uid=" + Session["userid"].ToString() + "&usid=" + GridView1.SelectedDataKey[0].ToString());
        }
        protected void Button5_Click(object sender, EventArgs e)
        {
            try
            {
                // Ids come from the checkboxes named CheckRow in the grid, keyed by SMSID. A
                // failure is rethrown with a wrapping message, so the reload below runs only after
                // a successful delete.
                smsbox.DeleteSMSs(Tools.GetIds("SMSID", "CheckRow", GridViewHis));
            }
            catch (Exception ex)
            {
                throw new Exception("删除多条消息错误", ex);
            }
            this.Response.Redirect(Request.Url.ToString());
        }
        protected string ShowTopic(object t, object r, object me)
        {
            // The topic is bold when r is not "1" and me is not the session user's name. The text
            // is HTML-encoded in both branches.
            if (r.ToString() != "1" && me.ToString() != Users.UserGetName(Session["userid"].ToString()))
            {
                return "<b>" + HttpUtility.HtmlEncode(t.ToString()) + "</b>";
            }
            else
            {
                return HttpUtility.HtmlEncode(t.ToString());
            }
        }
        protected string IsView(object r)
        {
            // Returns r only in uid-only mode. In every other mode the cell gets an empty string.
            if (Request.QueryString["uid"] != null && Request.QueryString["usid"] == null)
            {
                return r.ToString();
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
