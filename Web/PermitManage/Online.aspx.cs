/*
 * Writes who is online as plain output: a count of the non-empty comma-separated ids held in
 * application state, then the HTML-encoded true name of each matching oausers row, each name
 * followed by a comma.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Web.PermitManage
{
    public partial class Online : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Empty entries are dropped before counting, so "3,7," counts 2; if the application
            // entry is missing, ToString throws.
            Response.Write(string.Format("在线{0}人,在线用户： ", Application["userslogin"].ToString().Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length));
            string loginIds = Application["userslogin"].ToString();

            DataAccess da = new DataAccess();
            DataSet ds = da.getDataSet("select TrueName from oausers where userid in (" + Tools.GetDistValues(loginIds) + ")");
            foreach (DataRow item in ds.Tables[0].Rows)
            {
                Response.Write(Server.HtmlEncode(item[0].ToString()) + ",");
            }
            da.Close();
        }
    }
}
