/*
 * Shows the SMS list from SMS1.GetSMS in a paged grid and deletes the messages whose rows are
 * checked. The data source is assigned on every request so paging postbacks can rebind. The
 * initial DataBind runs only on first load, through BindData.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Role;
using ZenviVia.Data;
using ZenviVia.Web;

namespace ZenviVia.Web.SubModule.Message
{
    public class sms_manage : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected GridView GridView1;
        protected Button Del;

        SMS1 sms = new SMS1();

        protected void Page_Load(object sender, EventArgs e)
        {
            GridView1.DataSource = SMS1.GetSMS();
            if (!this.Page.IsPostBack)
            {
                BindData();
            }
        }
        /// <summary>
        /// 数据展示
        /// </summary>
        protected void BindData()
        {
            GridView1.DataBind();
        }

        protected void Del_Click(object sender, EventArgs e)
        {
            int result;
            // DelSMS receives the ids of the rows picked through CheckMeet. In both outcomes, a
            // script alert is written and the browser is sent back to this page, which reloads the
            // list.
            if (sms.DelSMS(ZenviVia.Role.Tools.GetIds("SMSID", "CheckMeet", GridView1), out result))
            {
                Response.Write("<script type='text/javascript'>alert('删除成功');window.location.href='" + "sms_manage.aspx';</script>");
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('删除失败');window.location.href='" + "sms_manage.aspx';</script>");
            }
        }


        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridView1.PageIndex = e.NewPageIndex;
            GridView1.DataBind();
        }
    }
}
