/*
 * Shows one text message on first load. The id from the query string is kept in ViewState, the row
 * is read with SMS1.GetSMS for the session user, and its fields are written to labels,
 * HTML-encoded except the send time. Without an id only the subject label is set.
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
using System.Data.SqlTypes;

namespace ZenviVia.Web.SubModule.Message
{
    public partial class sms_view : System.Web.UI.Page
    {
        /// <summary>
        /// Kept in ViewState so the id survives postbacks. Convert.ToInt32 yields 0 when nothing is
        /// stored.
        /// </summary>
        private int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }
        private DataTable dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.lblSubject.Text = "查看手机短信";
                if (!string.IsNullOrEmpty(Request.QueryString["id"]))
                {
                    id = Convert.ToInt32(Request.QueryString["id"]);
                    // Row 0 is read with no count check, so the call must return at least one row
                    // for this user and id.
                    dt = SMS1.GetSMS(Convert.ToInt32(this.Session["userid"]), id);
                    this.lblReceiveUser.Text = Server.HtmlEncode(dt.Rows[0]["ReceiverName"].ToString());
                    this.lblReceiverDepartment.Text = Server.HtmlEncode(Department.GetDeptNameByUserID(Convert.ToInt32(dt.Rows[0]["ReceiverID"])));
                    this.lblSentDate.Text = dt.Rows[0]["SendTime"].ToString();
                    this.lblContent.Text = Server.HtmlEncode(dt.Rows[0]["Content"].ToString());
                }
                // dt is still null when no id was given, which is why the check is needed.
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
    }
}
