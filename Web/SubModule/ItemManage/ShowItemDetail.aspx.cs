/*
 * Shows one item's details in a DetailsView over SqlDataSource1. Page_Load is empty, so what is
 * shown depends only on the controls' own settings.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZenviVia.Web.SubModule.ItemManage
{
    public class ShowItemDetail : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected DetailsView DetailsItem;
        protected SqlDataSource SqlDataSource1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
