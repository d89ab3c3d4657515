/*
 * Shows one vehicle use record, chosen by the id query value, in a DetailsView on the first
 * request. OnInit hooks a page Error handler that writes the exception message, and any inner
 * message, into the response and then clears the error. As a result a bad id prints text instead
 * of raising the standard error page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace ZenviVia.Web.vehicle
{
    public partial class ViewVehicleUseRecordDetail : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DetailsView DetailsView1;
        private int id;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
               
                try
                {
                    // A missing or non-numeric id makes int.Parse throw; the rethrown exception
                    // reaches MyPageErrorHandler.
                    id = int.Parse(Request.QueryString["id"]);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
                DetailsView1.DataSource = new ZenviVia.Vehicle.UseRecord().GetRecordInfoByUrcID(id);
                DetailsView1.DataBind();
            }
        }
        protected void MyPageErrorHandler(object sender, EventArgs e)
        {
            Exception lastExc = Server.GetLastError();
            Response.Write("an   error   occurer:" + lastExc.Message);
            if (lastExc.InnerException != null)
                Response.Write("detailed:" + lastExc.InnerException.Message);
            Server.ClearError();
        }
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.Error += new EventHandler(MyPageErrorHandler);
            
        }
    }
}
