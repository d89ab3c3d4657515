/*
 * Shows one vehicle's details in a DetailsView, looked up by the id in the query string. Any error
 * the page leaves unhandled is reported as a short text message instead of the standard error
 * page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Vehicle;

public class SubModule_Vehicles_ViewVehicleDetailInfo : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.DetailsView DetailsView1;
    public int id;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            try
            {
                // A missing or non-numeric id throws here. The exception thrown in its place
                // carries only the original message and reaches MyPageErrorHandler.
                id = int.Parse(Request.QueryString["id"]);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            DetailsView1.DataSource = new Vehicles().GetVehicleInfoByVhcID(id);
            DetailsView1.DataBind();
        }
    }
    protected void MyPageErrorHandler(object sender, EventArgs e)
    {
        Exception mye = Server.GetLastError();
        Response.Write("an   error   occurer:" + mye.Message);
        if (mye.InnerException != null)
        {
            Response.Write("detailed:" + mye.InnerException.Message);
        }
        // Clearing the error stops ASP.NET from going on to its own error page after the message
        // is written.
        Server.ClearError();
    }
    // Override the standard OnInit handler..wire up Error event
    protected override void OnInit(EventArgs e)
    {
        // Call the base handlers...
        base.OnInit(e);

        // Now, wire up the Error event handler
        this.Error += new EventHandler(MyPageErrorHandler);
    }
}
