/*
 * Edits, shows, creates or deletes one colleague contact, chosen by the action query value on the
 * first request. For edit, it puts FormView1 into edit mode and presets the company and department
 * cascading lists and the UserMinistration list from the stored row. For del, it deletes the row
 * named by cid and closes the window through a startup script. Fv_OnItemUpdating then passes the
 * three list selections to SqlDataSource1's update parameters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZenviVia.Data;
using System.Data.SqlClient;

public class contact_editcolleague : System.Web.UI.Page
{
    protected ZenviVia.Web.UserAllow UserAllow1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.FormView FormView1;
    protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    private DataAccess data = new DataAccess();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // With no action, or an unrecognised one, FormView1 stays in its initial mode.
            if (Request.QueryString["action"] != null)
            {
                if (Request.QueryString["action"] == "edit")
                {
                    FormView1.ChangeMode(FormViewMode.Edit);
                    // ToString on a missing cid throws NullReferenceException. A non-numeric cid
                    // skips the preset, so only an integer reaches the SQL text.
                    string cid = Request.QueryString["cid"].ToString();
                    int contactId;
                    if (!string.IsNullOrEmpty(cid) && int.TryParse(cid, out contactId))
                    {
                        string strSql = "SELECT [UserCompany], [UserDeptCode],[UserMinistration] FROM [oaColleagueContacts] WHERE [ContactID] = "
                                        + contactId;
                        DataSet ds = data.getDataSet(strSql, "oaColleagueContacts");
                        // Columns are read by position in SELECT order: company, department code,
                        // ministration.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            ((AjaxControlToolkit.CascadingDropDown)FormView1.FindControl("CascadingDropDown1")).SelectedValue = ds.Tables[0].Rows[0][0].ToString();
                            ((AjaxControlToolkit.CascadingDropDown)FormView1.FindControl("CascadingDropDown2")).SelectedValue = ds.Tables[0].Rows[0][1].ToString();
                            ((DropDownList)FormView1.FindControl("UserMinistration")).SelectedValue = ds.Tables[0].Rows[0][2].ToString();
                        }
                    }
                }
                else if (Request.QueryString["action"] == "insert")
                {
                    FormView1.ChangeMode(FormViewMode.Insert);
                }
                else if (Request.QueryString["action"] == "view")
                {
                    FormView1.ChangeMode(FormViewMode.ReadOnly);
                }
                else if (Request.QueryString["action"] == "del")
                {
                    data.DeleteRow(Request.QueryString["cid"].ToString(), "ContactID", "oaColleagueContacts");
                    string js = "<script language='javascript'>alert('删除成功!');window.close();</script>";
                    this.ClientScript.RegisterStartupScript(js.GetType(), "Alert", js);
                }
            }
        }
    }
    protected void Fv_OnItemUpdating(object sender, EventArgs e)
    {
        // Setting DefaultValue gives each update parameter the value currently selected in its
        // list when SqlDataSource1 runs the update.
        SqlDataSource1.UpdateParameters["UserCompany"].DefaultValue =((DropDownList)FormView1.FindControl("UserCompany")).SelectedValue;
        SqlDataSource1.UpdateParameters["UserDeptCode"].DefaultValue = ((DropDownList)FormView1.FindControl("UserDeptCode")).SelectedValue;
        SqlDataSource1.UpdateParameters["UserMinistration"].DefaultValue = ((DropDownList)FormView1.FindControl("UserMinistration")).SelectedValue;
    }
}
