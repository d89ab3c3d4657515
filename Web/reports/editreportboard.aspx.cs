/*
 * Sets FormView1's mode from the action query value on first load. After an update completes
 * without an exception, it writes a script that shows an alert and returns the browser to
 * reportboard.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace ZenviVia.Web.reports
{
    public partial class editreportboard : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["action"] != null)
                {

                    if (Request.QueryString["action"] == "edit")
                    {
                        // Edit mode also needs a non-empty nid; without one the form keeps its
                        // default mode.
                        if (!string.IsNullOrEmpty(Request.QueryString["nid"]))
                        {
                            this.FormView1.ChangeMode(FormViewMode.Edit);
                        }
                    }
                    else if (Request.QueryString["action"] == "view")
                    {
                        this.FormView1.ChangeMode(FormViewMode.ReadOnly);
                    }
                }
            }
        }
        protected void FormView1_ItemUpdated(object sender, FormViewUpdatedEventArgs e)
        {
            // A failed update writes nothing here, so no alert or redirect happens.
            if (e.Exception == null)
            {
                Response.Write("<script type='text/javascript'>alert('报告模板修改成功');window.location.href='reportboard.aspx';</script>");
            }
        }
    }
}
