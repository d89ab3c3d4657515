/*
 * Department picker popup. On first load it stores the opener's target field names from the name
 * and id query values, then builds a tree with one collapsed root per company and one child per
 * department of that company. Clicking a department runs script that writes its name and code into
 * the opener's form fields and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZenviVia.Web
{
    public partial class TreeView : System.Web.UI.Page
    {
        private ZenviVia.Data.DataAccess acc = new ZenviVia.Data.DataAccess();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Both values must be non-empty. Otherwise an alert is written, yet the tree below
                // is still built.
                if (Request.QueryString["name"] != null && Request.QueryString["name"] != string.Empty
                    && Request.QueryString["id"] != null && Request.QueryString["id"] != string.Empty)
                {
                    ctrname = Request.QueryString["name"];
                    ctrid = Request.QueryString["id"];
                }
                else
                {
                    Response.Write("<script type='text/javascript'>alert('参数错误');</script>");
                }
                System.Data.DataSet dscom = acc.getDataSet("SELECT * FROM oaptCompany");
                foreach (DataRow dr in dscom.Tables[0].Rows)
                {
                    TreeNode rootnode = new TreeNode();
                    rootnode.Expanded = false;
                    rootnode.Text = dr["CompanyName"].ToString();
                    // "#" keeps company nodes from leaving the page when clicked.
                    rootnode.NavigateUrl = "#";
                    TreeView1.Nodes.Add(rootnode);

                    // Each company's departments are loaded by a separate query keyed by
                    // CompanyCode.
                    CreateTree(Convert.ToInt32(dr["CompanyCode"]), rootnode);
                }

            }
        }

        protected void CreateTree(int belong, TreeNode rootnode)
        {
            DataSet ds = acc.getDataSet("*", "oaptDepartment", "CompanyCode=" + belong);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                TreeNode newnode = new TreeNode();
                newnode.Expanded = false;
                newnode.Text = dr["DepartmentName"].ToString();
                // The field names and the department name are JavaScript-string-encoded, so quotes
                // in them do not end the script literal.
                newnode.NavigateUrl = "javascript:opener.document.aspnetForm['" + HttpUtility.JavaScriptStringEncode(ctrname) + "'].value='" + HttpUtility.JavaScriptStringEncode(dr["DepartmentName"].ToString()) + "';opener.document.aspnetForm['" + HttpUtility.JavaScriptStringEncode(ctrid) + "'].value='" + dr["DepartmentCode"] + "';window.close();";
                rootnode.ChildNodes.Add(newnode);
            }

        }     
            
            /// <summary>
            /// The target field names are set only on first load and kept in ViewState for
            /// CreateTree's links.
            /// </summary>
            private string ctrname { get { return (string)ViewState["ctrname"]; } set { ViewState["ctrname"] = value; } }
            private string ctrid { get { return (string)ViewState["ctrid"]; } set { ViewState["ctrid"] = value; } }

    }
}
