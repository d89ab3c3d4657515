/*
 * Shows every oaTrial row in a grid and deletes the rows ticked in it. The SQL derives a status
 * label, a text colour and a display style from IsPass. The data set is filled on every request so
 * paging can rebind, but it is bound only on first load or on a page change.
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
using ZenviVia.Data;
using ZenviVia.Role;

public class trial_manage : System.Web.UI.Page
{
    protected ZenviVia.Web.UserAllow UserAllow1;
    protected HtmlForm form1;
    protected GridView Trial_Manage;
    protected Button Button1;

    DataAccess data = new DataAccess();

    protected void Page_Load(object sender, EventArgs e)
    {
        // IsPass 0 gives the 未通过 label, blue and an empty style. Any other value gives the 已通过
        // label, black and 'none'. A NULL IsPass matches no WHEN, so it also falls to the else
        // branch.
        string sql = @"select id,Company,Name,Phone,Email,IsPass = case IsPass when 0 then '未通过' else '已通过' end,Color = case IsPass when 0 then 'blue' else 'black' end,Visible = case IsPass when 0 then '' else 'none' end from oaTrial";

        using (SqlConnection myConnection = new SqlConnection(SystemConfig.ConnectionString))
        {
            DataSet myDataSet = new DataSet();
            //操作SQL数据库的适配器对象
            SqlDataAdapter adapter = new SqlDataAdapter(sql, myConnection);
            //将数据填充到DataSet中
            adapter.Fill(myDataSet, "oaTrial");
            //指定GridView的数据源为DataSet对象中的一个表
         
            Trial_Manage.AutoGenerateColumns = false;
            Trial_Manage.DataSource = myDataSet;
            Trial_Manage.DataMember = "oaTrial";
         
            //进行数据绑定
            if (!IsPostBack)
            {
                Trial_Manage.DataBind();
 
            }
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        DeleteChecked("id", "CheckRole", Trial_Manage);
    }
    #region 删除资料方法
    /// <summary>
    /// Takes the ids that Tools.GetIds reads from the grid, deletes the matching oaTrial rows by
    /// id, then reloads the page so the grid shows what remains.
    /// </summary>
    private void DeleteChecked(string part, string checkname, GridView gv)
    {
        string[] ids = Tools.GetIds(part, checkname, gv);
        data.DeleteRows(ids, "id", "oaTrial");
        Response.Redirect(Request.Url.ToString());

    }
    #endregion
    protected void Trial_Manage_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        Trial_Manage.PageIndex = e.NewPageIndex;
        Trial_Manage.DataBind();
    }
}
