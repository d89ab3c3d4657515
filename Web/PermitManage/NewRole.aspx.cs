/*
 * Code-behind for a page that manages three kinds of groups, chosen in DListType as 1, 2 or 3,
 * which selectType maps to Role, Position or Project. That word builds the table and column names:
 * new rows go into oapt plus the word, permit links into oapt plus the word plus Permit, and
 * GetList fills ListRole from the first table. Because dtype is an instance field on a page
 * rebuilt each request, every handler calls selectType before using it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ZenviVia.Role;

namespace ZenviVia.Web.PermitManage
{
    public partial class NewRole : System.Web.UI.Page
    {
       private ZenviVia.Data.DataAccess data=new Data.DataAccess ();
       /// <summary>
       /// Set only by selectType; it stays null if the selected value is not 1, 2 or 3.
       /// </summary>
       private string dtype;
        protected void Page_Load(object sender, EventArgs e)
        {
                // Only on the first request; each postback handler reloads the list itself where
                // it needs to.
                if (!IsPostBack)
                {
                    selectType();
                    GetList(dtype);
                    
                    Panel1.Visible = true;
                }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            selectType();
            // Single quotes are doubled so the text stays inside its SQL string literal, e.g.
            // O'Neil is sent as 'O''Neil'.
            data.insertRow("oapt" + dtype, dtype + "Name," + dtype + "Desc", "'" + TextRoleName.Text.Replace("'", "''") + "','" + TextDesc.Text.Replace("'", "''") + "'");
            GetList(dtype);
            Panel1.Visible = true;
        }

        private void selectType()
        {
            if (DListType.SelectedValue == "1")
            {
                dtype ="Role" ;
                Label1.Text = "选择角色";
            }
            if (DListType.SelectedValue == "2")
            {
                dtype = "Position";
                Label1.Text = "选择职位";
            }
            if (DListType.SelectedValue == "3")
            {
                dtype = "Project";
                Label1.Text = "选择项目";
            }
        }

        protected void GetList(string tName)
        {
            // The 1=1 lets the order clause follow the condition; for Role this sorts oaptRole by
            // RoleCode, highest first.
            DataSet ds = data.GetDataSet("*", "oapt" + tName, "1=1 order by " + tName + "Code desc");
            ListRole.DataSource = ds.Tables[0];
            ListRole.DataTextField = tName + "Name";
            ListRole.DataValueField = tName + "Code";
            ListRole.DataBind();
        }

        protected void ButtonRoleOK_Click(object sender, EventArgs e)
        {
            selectType();
            // permitstr is stored as one quoted value beside the selected ListRole code.
            string permitstr = Tools.GetIdstr(Tools.GetIds("PermitCode","CheckRow",GridViewUser),0);
            data.insertRow("oapt"+dtype+"Permit", "PermitCode," + dtype + "Code", "'" + permitstr + "','" + ListRole.SelectedValue + "'");

            // Redirecting to the same URL reloads the page with a fresh GET, so the lists are
            // rebuilt and a browser refresh does not repeat the insert.
            Response.Redirect(Request.Url.ToString());
        }

        protected void DListType_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectType();
            GetList(dtype);
            Panel1.Visible = true;
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            selectType();
            // Passes the chosen item's text, the type word and the code to PerManage.aspx in the
            // query string.
            Response.Redirect("PerManage.aspx?title=" + ListRole.SelectedItem.Text + "&type=" + dtype + "&code=" + ListRole.SelectedValue );
        }
    }
}
