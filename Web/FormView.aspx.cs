/*
 * Declares the form, FormView and SqlDataSource fields of a page whose Page_Load is empty, so the
 * page runs none of its own code when it loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZenviVia.Web
{
    public partial class FormViewPage : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected System.Web.UI.WebControls.FormView EmployeeFormView;
        protected SqlDataSource EmployeeSource;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
}
}
