/*
 * Paged list of documents the session user has received, of one type chosen by the dtype query
 * value (receive by default, meet or dispense). The list is filtered by month when the year and
 * month lists differ from the current month, else by title when the title box has text, else not
 * at all. Each bind method caches its total in its own ViewState key, queries the count only while
 * that value is 0, sets the pager's RecordCount, then fetches the current page. The helper methods
 * format grid cells.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Documents;

namespace ZenviVia.Web.document
{
    public partial class receive_docs : System.Web.UI.Page
    {
        private Document docobj = new Document();
        /// <summary>
        /// Stays "receive" when dtype is missing or holds any other value.
        /// </summary>
        private string doctype = "receive";//default

        /// <summary>
        /// Sets the title in PreRender, after Load, from the same dtype values.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            if ((!string.IsNullOrEmpty(Request.QueryString["dtype"])) && Request.QueryString["dtype"] == "meet")
            {
                this.Title = "已接收公文_会议记录";
            }
            else if ((!string.IsNullOrEmpty(Request.QueryString["dtype"])) && Request.QueryString["dtype"] == "dispense")
            {
                this.Title = "已接收公文_分发公文";
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Recomputed on every request because the field is not kept across postbacks.
            if ((!string.IsNullOrEmpty(Request.QueryString["dtype"])) && Request.QueryString["dtype"] == "meet")
            {
                doctype = "meet";
            }
            else if ((!string.IsNullOrEmpty(Request.QueryString["dtype"])) && Request.QueryString["dtype"] == "dispense")
            {
                doctype = "dispense";
            }
            if (!this.Page.IsPostBack)
            {
                ZenviVia.Role.Tools.SetPageDate(DdlYear, DdlMonth);
                // The mode depends on the list selections compared with today. For example, in
                // March 2024 choosing 2024 and 2 runs a date search even if title text is present.
                if (DdlYear.SelectedValue != DateTime.Now.Year.ToString() || DdlMonth.SelectedValue != DateTime.Now.Month.ToString())
                {
                    // Setting 0 makes the bind method query a fresh count.
                    this.ViewState["DateSearchDocumentCount"] = 0;
                    // Passed as year-month text such as "2024-2", which the bind method turns into
                    // a date with Convert.ToDateTime.
                    inDateSearchDataBind(DdlYear.Text + "-" + DdlMonth.Text);
                }
                else if (txtSltTitle.Text != "")
                {
                    this.ViewState["TitleSearchDocumentCount"] = 0;
                    inTitleSearchDataBind(txtSltTitle.Text);
                }
                else
                {
                    this.ViewState["DocumentCount"] = 0;
                    inDataBind();
                }
            }
        }
        protected void inDataBind()
        {
            // 0 means not yet counted, so a real total of 0 is queried again on every bind.
            if (Convert.ToInt32(this.ViewState["DocumentCount"]) == 0)
            {
                this.ViewState["DocumentCount"] = Document.GetReceiveDocumentCount(Convert.ToString(Session["userid"]), doctype);
            }
            // The total is set before reading PageSize and CurrentPageIndex, so the pager can size
            // its pages.
            AspNetPager1.RecordCount = Convert.ToInt32(this.ViewState["DocumentCount"]);
            receiveDocuments.DataSource = docobj.GetReceiveDocuments(Convert.ToString(Session["userid"]), doctype, AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex);
            receiveDocuments.DataBind();
        }
        /// <summary>
        /// 根据日期查询
        /// </summary>
        protected void inDateSearchDataBind(string searchdate)
        {
            if (Convert.ToInt32(this.ViewState["DateSearchDocumentCount"]) == 0)
            {
                this.ViewState["DateSearchDocumentCount"] = Document.GetReceiveDocumentCount(Convert.ToDateTime(searchdate), Convert.ToString(Session["userid"]), doctype);
            }
            AspNetPager1.RecordCount = Convert.ToInt32(this.ViewState["DateSearchDocumentCount"]);
            receiveDocuments.DataSource = docobj.GetReceiveDocuments(Convert.ToDateTime(searchdate), Convert.ToString(Session["userid"]), doctype, AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex);
            receiveDocuments.DataBind();
        }
        /// <summary>
        /// 根据标题查询
        /// </summary>
        protected void inTitleSearchDataBind(string searchtitle)
        {
            if (Convert.ToInt32(this.ViewState["TitleSearchDocumentCount"]) == 0)
            {
                this.ViewState["TitleSearchDocumentCount"] = Document.GetReceiveDocumentCount(searchtitle.Trim(), Convert.ToString(Session["userid"]), doctype);
            }
            AspNetPager1.RecordCount = Convert.ToInt32(this.ViewState["TitleSearchDocumentCount"]);
            receiveDocuments.DataSource = docobj.GetReceiveDocuments(searchtitle.Trim(), Convert.ToString(Session["userid"]), doctype, AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex);
            receiveDocuments.DataBind();
        }
        /// <summary>
        /// 按照日期查询
        /// </summary>
        protected void btnSearchByDate_Click(object sender, EventArgs e)
        {
            // A new search resets the cached total so it matches the new filter.
            this.ViewState["DateSearchDocumentCount"] = 0;
            inDateSearchDataBind(DdlYear.Text + "-" + DdlMonth.Text);
        }
        /// <summary>
        /// 按标题查询
        /// </summary>
        protected void btnSearchBySubject_Click(object sender, EventArgs e)
        {
            this.ViewState["TitleSearchDocumentCount"] = 0;
            inTitleSearchDataBind(txtSltTitle.Text);
        }
        public string GetAddonDownloadIcon(int id)
        {
            // Passes the id with a fixed second argument of 0.
            return ZenviVia.Role.Addon.GetAddonDownloadIcon(id, 0);
        }

        /// <summary>
        /// For doctype 0, stepstatus 0 opens the first-time view page and any other value opens the
        /// normal view. Any other doctype opens the dispense folder's view page.
        /// </summary>
        protected string GetPage(int _stepstatus, int _doctype)
        {
            if (_doctype == 0)
            {
                if (_stepstatus == 0)
                {
                    return "view_pop_first_time.aspx";
                }
                else
                {
                    return "view_receive.aspx";
                }
            } 
             else
            {
                return "../dispense/view_receive.aspx";
            }
        }
        protected string GetStatus(int _status)
        {
            // 0 shows as unread in blue, 1 and 2 both show as read, and any other value shows an
            // unrecognized marker in red.
            if (_status == 0)
            {
                return "<font color=blue>未读</font>";
            } 
            else if(_status == 1)
            {
                return "已读";
            }
            else if(_status == 2)
            {
                return "已读";
            }
            else
            {
                return "<font color=red>未识别</font>";
            }
        }
        protected string GetFromDeptName(int _senderid)
        {
            
            return ZenviVia.Role.Department.GetDeptNameByUserID(_senderid);
        }
        protected string GetFromUserName(int _senderid)
        {
            return ZenviVia.Role.Users.GetUserNameByUserID(_senderid); 
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            // Repeats the first-load mode choice and resets the cached total, so the count is
            // queried again on every page change.
            if (DdlYear.SelectedValue != DateTime.Now.Year.ToString() || DdlMonth.SelectedValue != DateTime.Now.Month.ToString())
            {
                this.ViewState["DateSearchDocumentCount"] = 0;
                inDateSearchDataBind(DdlYear.Text + "-" + DdlMonth.Text);
            }
            else if (txtSltTitle.Text != "")
            {
                this.ViewState["TitleSearchDocumentCount"] = 0;
                inTitleSearchDataBind(txtSltTitle.Text);
            }
            else
            {
                this.ViewState["DocumentCount"] = 0;
                inDataBind();
            }
        }
    }
}
