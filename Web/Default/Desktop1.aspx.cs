/*
 * Page whose button creates notification step rows. For each notification whose ToIDS equals the
 * fixed recipient string, it inserts one oaNotifyStep row for every user in oaUsers.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZenviVia.Role;
using ZenviVia.Data;
using System.Data.SqlClient;
using ZenviVia.Businesses;


using ZenviVia.Documents;

namespace ZenviVia.Web {
    public class transformernotify : System.Web.UI.Page {
        protected HtmlForm form1;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e) {

        }

        protected void Button1_Click(object sender, EventArgs e) {
            DataSet ds1 = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, "select notifyid,ToIDS from oaNotify where ToIDS='所有员工'");
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
              {
                // The user list is queried again inside the outer loop, so N notifications and M
                // users give N queries and N×M inserts; for example, 2 notices and 50 users give
                // 100 inserts. Nothing here checks for existing rows, so a repeat click adds the
                // same pairs again.
                DataSet ds2 = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, "select userid from oaUsers");
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                  {
                    SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, "insert into oaNotifyStep (NotifyID,UID) values ('" + ds1.Tables[0].Rows[i][0].ToString() + "','" + ds2.Tables[0].Rows[j][0].ToString() + "')");
                  }
              }
            // A script alert is written straight into the response once all inserts have finished.
            Response.Write("<script type='text/javascript'>alert('操作成功')</script>");
        }
    }
}
