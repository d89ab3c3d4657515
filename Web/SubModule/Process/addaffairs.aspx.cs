/*
 * Page with a form, a save button and an error label; its load handler does nothing.
 */
using System;
using System.Web.UI;

public class SubModule_Process_AddAffairs : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Button SaveDriverInfo;
    protected System.Web.UI.WebControls.Label ShowError;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
