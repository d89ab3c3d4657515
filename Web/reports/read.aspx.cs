/*
 * Shows one report with its attachments and received comments, and lets the reader reply.
 * Page_Load loads the report through Report.GetPureReport for the nid query value and the current
 * user. The dynamically added reply button calls btnComment_Click, which stores a comment and a
 * report step through ReportComment.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZenviVia.Role;
using ZenviVia.Data;

namespace ZenviVia.Web.reports
{
    public partial class read : System.Web.UI.Page
    {
        /// <summary>
        /// Passed to Addon.GetAddonIconByAddonIDS together with the report ID and its attachment
        /// IDs.
        /// </summary>
        private int type = 2;
        private Report nt = new Report();
        private ReportComment rc = new ReportComment();
        private int nid;
        private string uid;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["nid"] != null && Request.QueryString["nid"] != string.Empty)
            {
                nid = Convert.ToInt32(Request.QueryString["nid"]);
                uid = Session["userid"].ToString();
                if (nt.GetPureReport(nid, uid))
                {
                author.Text = nt.AuthorAttribute;
                subject.Text = nt.SubjectAttribute;
                content.Text = nt.ContentAttribute;
                string strID = nt.AttachmentIDAttribute;
                lblAddon.Text = "&nbsp;" + Addon.GetAddonIconByAddonIDS(nid, strID, type);
                sendtime.Text = nt.SendTimeAttribute;
                // The reply button is created on every request, postbacks included, because a
                // dynamically added control must exist again for ASP.NET to raise its Click event.
                Button btn = new Button();
                btn.Click += new EventHandler(btnComment_Click);
                btn.ID = "btnComment";
                btn.Text = "回复";
                PlaceHolder1.Controls.Add(btn);
                }
                else
                {
                    // When GetPureReport refuses, this returns before the comment grid gets a data
                    // source.
                    Response.Write("<script type='text/javascript'>alert('权限错误');window.close();</script>");
                    return;
                }
                // The data source is set on every load but bound only on the first; the paging
                // handler rebinds after changing the page.
                GridView1.DataSource = rc.GetReceiveComments(nid, Convert.ToInt32(Session["userid"]));
                if (!IsPostBack)
                {
                    GridView1.DataBind();
                }
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('报告不存在');window.close();</script>");
            }
        }
        //添加报告评论
        protected void btnComment_Click(object sender, EventArgs e)
        {
            if (txtContent.Text.Trim() == string.Empty)
            {
                // An empty reply is stored with a fixed default text.
                rc.CommentContent = "我知道了";
            }
            else
            {
                rc.CommentContent = txtContent.Text;
            }
            rc.Addtime = DateTime.Now.ToString();
            rc.CommentUid = Convert.ToInt32(Session["userid"]);
            rc.ReportID = nid;
            bool commentAdded = rc.AddNewReportComment();
            // nt was filled by Page_Load, which runs before this handler, so its FromIDAttribute
            // is available; it is set before AddNewReportStep is called.
            rc.ReportAuthorID = nt.FromIDAttribute;
           
            bool stepAdded = rc.AddNewReportStep();
            // The success message needs both the comment and the step to be added; otherwise an
            // alert is shown and the window closes.
            if (commentAdded && stepAdded)
            {
                Response.Write("<script type='text/javascript'>alert('回复成功添加');window.location.href='read.aspx?nid=" + nid + "';</script>");
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('回复添加失败');window.close();</script>");
            }
        }
        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridView1.PageIndex = e.NewPageIndex;
            GridView1.DataBind();
        }
    }
}
