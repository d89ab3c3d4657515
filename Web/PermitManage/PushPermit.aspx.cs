/*
 * Lets the current user delegate some of their permits to another user for a time span. On first
 * load, ListBox2 lists the permits whose codes are in the session's PermitCode text. Button1
 * gathers the selected permit values and checks for a delegate, at least one permit and two
 * readable dates. At the first missing item it registers a startup alert and stops; otherwise it
 * inserts one oaptUserAuthorized row.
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

namespace ZenviVia.Web.PermitManage
{
    public partial class PushPermit : System.Web.UI.Page
    {
        DataAccess data = new DataAccess();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                // Session PermitCode is placed as is inside an IN list, so it is expected to hold
                // comma-separated codes. Without it, the list stays empty.
                if (Session["PermitCode"] != null)
                {
                    #region 绑定权限

                    DataSet ds = data.GetDataSet(" distinct [PermitCode], [PermitName], [PermitValue]", " [oaptPermit]  ", "[PermitCode] in (" + Session["PermitCode"].ToString() + " )");
                    this.ListBox2.DataSource = ds.Tables[0];
                    this.ListBox2.DataBind();

                    #endregion

                }
               
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            string pecodetemp = "";
            string js = ""; //批量删除提示用
            int[] selectedindex = ListBox2.GetSelectedIndices();

            // Builds a comma-ended list from the selected values: selected items 3 and 9 give
            // "3,9,".
            for (int i = 1; i <= selectedindex.Length; i++)
            {
                pecodetemp = pecodetemp + ListBox2.Items[selectedindex[i - 1]].Value + ",";
            }
            // An empty value, or one at or below zero, means no delegate was picked.
            // Convert.ToInt32 throws on other non-numeric text.
            if (this.DropDownList3.SelectedValue == string.Empty || Convert.ToInt32(this.DropDownList3.SelectedValue )<=0)
            {
                js = "<script language='javascript'>alert('请选择委托人!');</script>";
                Page.ClientScript.RegisterStartupScript(js.GetType(), "Alert", js);
                return;
            }
            if (pecodetemp == string.Empty)
            {
                js = "<script language='javascript'>alert('请选择要委托的功能!');</script>";
                Page.ClientScript.RegisterStartupScript(js.GetType(), "Alert", js);
                return;
            }
            if (this.Date1.Text.Trim() == string.Empty || this.Date2.Text.Trim() == string.Empty)
            {
                js = "<script language='javascript'>alert('请选择要委托的期限!');</script>";
                Page.ClientScript.RegisterStartupScript(js.GetType(), "Alert", js);
                return;
            }
            DateTime startTime;
            DateTime endTime;
            // Both dates must parse in the server's culture. The insert then writes them as
            // invariant yyyy-MM-dd HH:mm:ss text.
            if (!DateTime.TryParse(this.Date1.Text.Trim(), out startTime) || !DateTime.TryParse(this.Date2.Text.Trim(), out endTime))
            {
                js = "<script language='javascript'>alert('请选择要委托的期限!');</script>";
                Page.ClientScript.RegisterStartupScript(js.GetType(), "Alert", js);
                return;
            }

            // Drops the trailing comma, so "3,9," becomes "3,9"; the empty case has already
            // returned. The insert doubles any single quote, because the list is written as a
            // quoted value.
            pecodetemp = pecodetemp.Substring(0, pecodetemp.Length - 1);


            //重新设置用户权限
            data.insertRow("oaptUserAuthorized", "UserID,AuthID,PermitCode,StarTime,EndTime", Session["userid"].ToString() + "," + Convert.ToInt32(DropDownList3.SelectedValue) + ",'" + pecodetemp.Replace("'", "''") + "','" + startTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "','" + endTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'");

            js = "<script language='javascript'>alert('委托成功!');</script>";
            Page.ClientScript.RegisterStartupScript(js.GetType(), "Alert", js);
        }
        
    }
}
