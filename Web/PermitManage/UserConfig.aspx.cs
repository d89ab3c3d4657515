/*
 * Lets an operator change a batch of users at once. ToIDS carries a comma-separated list of user
 * ids, and each button handler first rejects an empty list, then runs an update through
 * DataAccess.UpdateRow with PickedIDs in its where clause. The department button rewrites DeptCode
 * in oaUsers from ListDepart, which FirstIn fills on the first request. The role, position and
 * project buttons share CodeSave, which collects codes from the matching grid through Tools and
 * either replaces or appends to a column of oaptUserPermit, depending on CheckBox1. Results are
 * reported through the master page's RunJs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZenviVia.Model;
using ZenviVia.Role;
using ZenviVia.Data;

namespace ZenviVia.Web.PermitManage
{
    public class UserConfig : System.Web.UI.Page
    {
        #region 参数、
        DataAccess data = new DataAccess();
        #endregion

        //操作对象的用户ID, 逐个转为数字
        string PickedIDs { get { return string.Join(",", Array.ConvertAll(ToIDS.Value.Split(','), int.Parse)); } }

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserAllow UserAllow1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.DropDownList DdlCompy;
        protected System.Web.UI.WebControls.DropDownList DdlDept;
        protected System.Web.UI.WebControls.DropDownList DropDownList3;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown1;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown2;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown3;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden ToIDS;
        protected System.Web.UI.HtmlControls.HtmlInputText ToIDSValue;
        protected System.Web.UI.WebControls.DropDownList ListDepart;
        protected System.Web.UI.WebControls.Button ButtonDepat;
        protected System.Web.UI.WebControls.CheckBox CheckBox1;
        protected System.Web.UI.WebControls.GridView GridViewRole;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
        protected System.Web.UI.WebControls.Button ButtonSaveRole;
        protected System.Web.UI.WebControls.GridView GridViewPos;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSource2;
        protected System.Web.UI.WebControls.Button ButtonSavePos;
        protected System.Web.UI.WebControls.GridView GridViewProject;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSource3;
        protected System.Web.UI.WebControls.Button ButtonSaveProject;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                FirstIn();
            }
        }

        private void FirstIn()
        {
            // Runs only on the first request; on postbacks ListDepart keeps its items through view
            // state. Departments are sorted by Sor and then DepartmentCode, both descending, and
            // each item's value is the department code.
            DataSet ds = data.GetDataSet("*", "oaptDepartment", " 1=1 order by Sor desc,DepartmentCode desc");
            ListDepart.DataSource = ds.Tables[0];
            ListDepart.DataTextField = "DepartmentName";
            ListDepart.DataValueField = "DepartmentCode";
            ListDepart.DataBind();
        }
        protected void ButtonDepat_Click(object sender, EventArgs e)
        {
            if (ToIDS.Value == string.Empty)
            {
                ((ZenviViaWeb)this.Master).RunJs("alert('请选择操作对象!');");
                return;
            }
            // Sets DeptCode of every picked user to the selected code in one statement. The cast
            // of Master used for the alerts requires a ZenviViaWeb master page; any other master
            // throws InvalidCastException.
            data.UpdateRow("oaUsers", " DeptCode = " + ListDepart.SelectedValue + " where userid in (" + PickedIDs + ")");
            ((ZenviViaWeb)this.Master).RunJs("alert('操作成功!');");
        }
        protected void ButtonSaveRole_Click(object sender, EventArgs e)
        {
            if (ToIDS.Value == string.Empty)
            {
                ((ZenviViaWeb)this.Master).RunJs("alert('请选择操作对象!');");
                return;
            }
            CodeSave("RoleCode", "CheckRole", GridViewRole);
        }

        private void CodeSave(string part, string checkname, GridView gv)
        {
            string codes = Tools.GetIdstr(Tools.GetIds(part, checkname, gv), 0);
            // Checked replaces the column with the new codes. Unchecked appends them with SQL
            // string concatenation: for RoleCode the text becomes RoleCode = RoleCode+'codes'
            // where userid in (3,17), so each user keeps the codes they already had.
            if (CheckBox1.Checked)
            {
                data.UpdateRow("oaptUserPermit", part + "  = '" + codes + "' where userid in (" + PickedIDs + ")");
            }
            else
            {
                data.UpdateRow("oaptUserPermit", part + "  = " + part + "+'" + codes + "' where userid in (" + PickedIDs + ")");
            }
            ((ZenviViaWeb)this.Master).RunJs("alert('操作成功!');");
        }

        protected void ButtonSavePos_Click(object sender, EventArgs e)
        {
            if (ToIDS.Value == string.Empty)
            {
                ((ZenviViaWeb)this.Master).RunJs("alert('请选择操作对象!');");
                return;
            }
            CodeSave("PositionCode", "CheckPos", GridViewPos);
        }
        protected void ButtonSaveProject_Click(object sender, EventArgs e)
        {
            if (ToIDS.Value == string.Empty)
            {
                ((ZenviViaWeb)this.Master).RunJs("alert('请选择操作对象!');");
                return;
            }
            CodeSave("ProjectCode", "CheckProject", GridViewProject);
        }
    }
}
