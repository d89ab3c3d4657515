/*
 * Shows all vehicle insurance records in a paged grid and deletes the ticked ones. Paging fetches
 * the list again because the data source is not kept across postbacks. Deletion reports its result
 * through a script run by the master page, which then reloads this page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Vehicle;
using ZenviVia.Role;

using System.Data.SqlClient;

namespace ZenviVia.Web.vehicle
{
    public partial class ManInsuranceRecords : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected GridView grvInsuranceRecords;
        protected Button DelSelectedItem;
        Insurance isr = new Insurance();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                grvInsuranceRecords.DataSource = isr.GetInsurances();
                grvInsuranceRecords.DataBind();
            }
        }

        protected void grvInsuranceRecords_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            grvInsuranceRecords.PageIndex = e.NewPageIndex;
            grvInsuranceRecords.DataSource = isr.GetInsurances();
            grvInsuranceRecords.DataBind();
        }

        //删除
        protected void DelSelectedItem_Click(object sender, EventArgs e)
        {
            string[] pkids = Tools.GetIds("PKID", "CheckRecords", grvInsuranceRecords); //取出选中项的值
            int ReturnCode;
            // ReturnCode receives the count shown in the success alert; both outcomes send the
            // browser back to this page to rebuild the list.
            bool IsDel = isr.DelVehicleInsuranceByIDS(pkids, out ReturnCode);
            // The master page must be of type ZenviViaWeb, or the cast in either branch throws.
            if (IsDel)
            {
                ((ZenviViaWeb)Master).RunJs("alert('成功删除" + ReturnCode + "条信息');document.location.href='ManInsuranceRecords.aspx';");
            }
            else
            {
                ((ZenviViaWeb)Master).RunJs("alert('删除操作失败');document.location.href='ManInsuranceRecords.aspx';");
            }
        }
        //底下是几个用于绑定显示名称的方法
        #region 各种方法
      
        protected string GetUserName(int _userid)
        {
            return Users.GetUserNameByUserID(_userid);
        }
        #endregion
    }
}
