/*
 * Shows a personal record through a FormView bound to SqlDataSource1. Page_Load is empty, so this
 * code-behind adds no behaviour of its own to the data source.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZenviVia.Web.SubModule.Info
{
    public class View : System.Web.UI.Page
    {
        protected UserAllow UserAllow1;
        protected HtmlForm Form1;
        protected FormView FormViewInformation;
        protected SqlDataSource SqlDataSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
