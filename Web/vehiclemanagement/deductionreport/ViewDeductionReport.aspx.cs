/*
 * Read-only view of one deduction report. On first load, the id query value is kept in view state
 * and set as the PKID select parameter of the SqlDataSource1 behind the FormView, and
 * vehicledriverprofileid is stored alongside it.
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

namespace ZenviVia.Web.vehiclemanagement.deductionreport
{
    public class ViewDeductionReport : BasePage
    {
        /// <summary>
        /// View-state backed; a missing entry converts to 0.
        /// </summary>
        protected int id { get { return Convert.ToInt32(ViewState["id"]); } set { ViewState["id"] = value; } }
        protected int vehicledriverprofileid { get { return Convert.ToInt32(ViewState["vehicledriverprofileid"]); } set { ViewState["vehicledriverprofileid"] = value; } }
        protected HtmlForm Form1;
        protected FormView FormViewInformation;
        protected SqlDataSource SqlDataSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                if (Request.QueryString["id"] != null && Request.QueryString["id"] != String.Empty)
                {
                    id = Convert.ToInt32(Request.QueryString["id"]);
                    // A missing vehicledriverprofileid converts to 0, and non-numeric values throw
                    // a FormatException.
                    vehicledriverprofileid = Convert.ToInt32(Request.QueryString["vehicledriverprofileid"]);
                    SqlDataSource1.SelectParameters["PKID"].DefaultValue = id.ToString();
                }
            }
        }
    }
}
