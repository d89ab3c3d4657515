/*
 * Lists the session user's messages from SMS.ReceiveSMS in GridViewBox, or in GridViewOld when the
 * type is "1". The user can delete checked rows, message checked senders or add a sender as a
 * friend. On first load, a type of 1, 2 or 3 redirects to History.aspx with the session user id
 * passed as uid, usid or tuid. On every request, type=1 sets isold to "1" and anything else sets
 * "0", which selects the grid that the delete and send handlers read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZenviVia.Role;

namespace ZenviVia.Web.SubModule.Message
{
    public partial class MessageBox : System.Web.UI.Page
    {
        SMS smsbox = new SMS();
        /// <summary>
        /// Recomputed from the query string in Page_Load on every request, because page fields do
        /// not survive postbacks; "1" means GridViewOld, anything else means GridViewBox.
        /// </summary>
        private string isold;
        private string[] ids;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["type"] != null)
                {
                    if (Request.QueryString["type"] == "1")
                    {
                        Response.Redirect("History.aspx?uid=" + Session["userid"].ToString());
                    }

                    if (Request.QueryString["type"] == "2")
                    {
                        Response.Redirect("History.aspx?usid=" + Session["userid"].ToString());
                    }

                    if (Request.QueryString["type"] == "3")
                    {
                        Response.Redirect("History.aspx?tuid=" + Session["userid"].ToString());
                    }
                }
            }
            if (Request.QueryString["type"] != null && Request.QueryString["type"] == "1")
            {
                Page.Header.Title = "已读消息"; isold = "1";
            }
            else
            {
                isold = "0";
            }
            if (!IsPostBack) ViewSMS(isold);
        }

        protected void GridViewBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The fourth cell of the selected row is passed as the friend id, so that column's
            // position in the grid must stay where it is.
            Users.AddFriend(Session["userid"].ToString(), GridViewBox.SelectedRow.Cells[3].Text, "0");
        }

        protected void ButtonDel_Click(object sender, EventArgs e)
        {
            DelSMS(isold);
            if (isold == null) { isold = "0"; }
            // Reloads the page with the same type value, so a first load rebinds the list without
            // the deleted rows.
            Response.Redirect("MessageBox.aspx?type=" + isold);
        }



        protected void SendMsgButton_Click(object sender, EventArgs e)
        {
            if (isold == "1")
            {
                // Sender ids of the checked rows become recipients, sent in a separate call from
                // the ids typed into ToIDS.
                ids = Tools.GetIds("SenderID", "CheckOld", GridViewOld);
            }
            else
            {
                ids = Tools.GetIds("SenderID", "CheckBoxMsg", GridViewBox);
            }
            // ToIDS holds comma-separated ids; an empty value splits into one empty string rather
            // than into no ids.
            string[] toids = ToIDS.Value.Split(',');
            smsbox.SendSMSs(Session["userid"].ToString(), ids, Topic.Text, Contxt.Text, "0");
            smsbox.SendSMSs(Session["userid"].ToString(), toids, Topic.Text, Contxt.Text, "0");

        }

        protected void ButtonChangType_Click(object sender, EventArgs e)
        {
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            Response.Redirect("MessageBox.aspx?type=1");
        }

        protected void Button4_Click(object sender, EventArgs e)
        {
            Response.Redirect("MessageBox.aspx?type=0");
        }




        protected void DelSMS(string smstype)
        {
            if (smstype == "1")
            {
                smsbox.DeleteSMSs(Tools.GetIds("SMSID", "CheckOld", GridViewOld));
            }
            else
            {
                smsbox.DeleteSMSs(Tools.GetIds("SMSID", "CheckBoxMsg", GridViewBox));
            }
        }

        protected void ViewSMS(string smstype)
        {
            DataTable dtt = Tools.ConvertDataReaderToDataTable(smsbox.ReceiveSMS(Session["userid"].ToString(), smstype));
            // With no rows, the delete button is hidden and neither grid is bound.
            if (dtt == null || dtt.Rows.Count == 0)
            {
                ButtonDel.Visible = false;
                return;
            }
            if (smstype == "1")
            {
                GridViewOld.DataSource = dtt;
                GridViewOld.DataBind();
                return;
            }
            GridViewBox.DataSource = dtt;
            GridViewBox.DataBind();
        }
    }
}
