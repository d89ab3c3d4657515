/*
 * Lets the page's user pick an employee and set which companies, departments or users that
 * employee may view work plans for. Each choice is stored as a comma-separated code list in one of
 * three columns of the employee's oaPlanView row. State travels in the query string: cpy, dept and
 * u restore the cascading dropdowns, type picks the column, cpyid or deptid narrow the candidates,
 * and userper with userid saves a new list. The dropdown handlers only build such URLs and
 * redirect. Page_Load performs the save and redirects back, and the markup renders OutMenu, which
 * uses ChkPer to tick saved codes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using ZenviVia.Web;
using ZenviVia.Data;
using ZenviVia.Role;
using ZenviVia.Documents;

namespace ZenviVia.Web.PermitManage
{
    public class PlanConfig : System.Web.UI.Page
    {
        /// <summary>
        /// Raw type query value: "1" selects companies and "2" departments. Anything else,
        /// including the empty default and the "3" sent by Dept_OnSelected, selects users.
        /// </summary>
        public string type = "";
        /// <summary>
        /// Name of the oaPlanView column read and written for the current type. Page_Load sets it
        /// before OutMenu or the save code splices it into SQL text as a column name.
        /// </summary>
        public string stype = "";
        public string outtype = "";
        /// <summary>
        /// Comma list of saved codes that fell outside the current candidate list, ending in 0 so
        /// the trailing comma still gives a valid IN list; for example, leftovers 5 and 9 give
        /// "5,9,0".
        /// </summary>
        public string arrme;

        protected UserAllow UserAllow1;
        protected HtmlForm Form1;
        protected ScriptManager ScriptManager1;
        protected DropDownList DdlCompy;
        protected DropDownList DdlDept;
        protected DropDownList DropDownList3;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown1;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown2;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown3;
        protected DropDownList SelPart;
        protected DropDownList DropDownList1;
        protected DropDownList DropDownList2;
        protected Button Button1;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown4;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown5;
        protected HtmlGenericControl MenuView;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Restoring the cascading dropdown selections from the query keeps the chosen company,
            // department and employee across each redirect back to this page.
            if (Request.QueryString["cpy"] != null)
            {
                CascadingDropDown1.SelectedValue = Request.QueryString["cpy"];
            }
            if (Request.QueryString["dept"] != null)
            {
                CascadingDropDown2.SelectedValue = Request.QueryString["dept"];
            }
            if (Request.QueryString["u"] != null)
            {
                CascadingDropDown3.SelectedValue = Request.QueryString["u"];
            }
            if (Request.QueryString["type"] != null)
            {
                type = Request.QueryString["type"];
            }
            switch (type)
            {
                case "1":
                    stype = "ctlcpy";
                    outtype = "公司";
                    break;
                case "2":
                    stype = "ctldept";
                    outtype = "部门";
                    break;
                default:
                    stype = "ctluser";
                    outtype = "员工";
                    break;
            }
            if (Request.QueryString["userper"] != null && Request.QueryString["userid"] != null)      //生成权限
            {
                DataAccess da = new DataAccess();
                // Saving updates the employee's existing row for this column or inserts a new row,
                // then redirects with the same scope so the reloaded page shows the stored list.
                DataSet dsdept = da.getDataSet("select top 1 " + stype + " from oaPlanView where userid=" + SqlInt(Request.QueryString["userid"]));
                if (dsdept.Tables[0].Rows.Count > 0)
                {
                    da.UpdateRow("oaPlanView", stype + " ='" + SqlText(Request.QueryString["userper"]) + "' where userid=" + SqlInt(Request.QueryString["userid"]));
                }
                else                               //如果不存在
                {
                    da.insertRow("oaPlanView", " userid," + stype + "  ", SqlInt(Request.QueryString["userid"]) + ",'" + SqlText(Request.QueryString["userper"]) + "'");
                }
                // Needs cpyid in the query for type 2 and deptid for the user type, since ToString
                // is called on them. The user-type URL carries no type value, which Page_Load maps
                // back to users.
                switch (stype)
                {
                    case "ctlcpy":
                        Response.Redirect("PlanConfig.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&type=1" + "&cpyid=0" + "&userid=" + Request.QueryString["userid"].ToString());
                        break;
                    case "ctldept":
                        Response.Redirect("PlanConfig.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&type=2&cpyid=" + Request.QueryString["cpyid"].ToString() + "&userid=" + Request.QueryString["userid"].ToString());
                        break;
                    default:
                        Response.Redirect("PlanConfig.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&deptid=" + Request.QueryString["deptid"].ToString() + "&userid=" + Request.QueryString["userid"].ToString());
                        break;
                }
            }
        }

        protected void SelPart_OnSelected(Object sender, EventArgs e)
        {
            // Every operation needs a target employee in DropDownList3. An empty or "0" value only
            // shows an alert, registered once per page under a fixed key.
            if (DropDownList3.SelectedValue == string.Empty || DropDownList3.SelectedValue=="0")
            {
                const string theScript1 = "AlertMsgScript";

                if (!Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), theScript1))

                    Page.ClientScript.RegisterClientScriptBlock(this.GetType(), theScript1, "alert('请先选择要操作的用户');", true);

                return;
            }


            // Choice "1" redirects straight to the company list for the selected employee with
            // cpyid=0. Choices "2" and "3" only reveal the company and department pickers and
            // Button1 so the scope can be narrowed first.
            if (SelPart.SelectedValue == "1")
            {
                Response.Redirect("PlanConfig.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&type=1" + "&cpyid=0" + "&userid=" + DropDownList3.SelectedValue);
                MenuView.Visible = true;
            }
            if (SelPart.SelectedValue == "2")
            {
                DropDownList1.Visible = true;
                Button1.Visible = true;
                MenuView.Visible = false;
            }
            if (SelPart.SelectedValue == "3")
            {
                DropDownList1.Visible = true;
                DropDownList2.Visible = true;
                Button1.Visible = true;
                MenuView.Visible = false;
            }
        }

        /// <summary>
        /// Picks the narrowest scope filled in: a department plus an employee gives type 3 with
        /// deptid, otherwise a company gives type 2 with cpyid, and with no company the company
        /// list is shown. Without an employee nothing happens.
        /// </summary>
        protected void Dept_OnSelected(Object sender, EventArgs e)
        {
            if (DropDownList2.SelectedValue != string.Empty && DropDownList2.SelectedValue != "0" && DropDownList3.SelectedValue != string.Empty && DropDownList3.SelectedValue != "0")
            {
                Response.Redirect("PlanConfig.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&type=3" + "&deptid=" + DropDownList2.SelectedValue + "&userid=" + DropDownList3.SelectedValue);
            }
            else if (DropDownList1.SelectedValue != string.Empty && DropDownList3.SelectedValue != string.Empty && DropDownList3.SelectedValue != "0")
            {
                Response.Redirect("PlanConfig.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&type=2" + "&cpyid=" + DropDownList1.SelectedValue + "&userid=" + DropDownList3.SelectedValue);
            }
            else if (DropDownList1.SelectedValue == string.Empty && DropDownList3.SelectedValue != string.Empty && DropDownList3.SelectedValue != "0")
            {
                Response.Redirect("PlanConfig.aspx?cpy=" + DdlCompy.SelectedValue + "&dept=" + DdlDept.SelectedValue + "&u=" + DropDownList3.SelectedValue + "&type=1" + "&cpyid=0" + "&userid=" + DropDownList3.SelectedValue);
            }
        }

        /// <summary>
        /// Builds the checkbox list. The candidates for the current scope come first, each ticked
        /// when its code is in the employee's saved list. Saved codes outside that scope follow
        /// under a separate heading, still ticked, so they remain visible. Returns an empty string
        /// when neither deptid nor cpyid is in the query.
        /// </summary>
        protected string OutMenu()
        {
            string userper;
            System.Text.StringBuilder sbUl = new System.Text.StringBuilder();
            if (Request.QueryString["deptid"] == null && Request.QueryString["cpyid"] == null)
            {
                return string.Empty;
            }
            else
            {
                DataAccess da = new DataAccess();
                DataSet ds=new DataSet();
                if (Request.QueryString["userid"] == null)
                {
                    // Without userid no heading is written and nothing is ticked, since the saved
                    // list stays empty.
                    userper = string.Empty;
                }
                else
                {
                    DataSet dsper = da.getDataSet("select top 1 " + stype + " from oaPlanView where userid=" + SqlInt(Request.QueryString["userid"]));
                    if (dsper.Tables[0].Rows.Count > 0)
                    {
                        userper = dsper.Tables[0].Rows[0][0].ToString();
                    }
                    else
                    {
                        userper = string.Empty;
                    }
                    sbUl.AppendFormat("<div>{0} 可查看的{1}工作计划</div>", HttpUtility.HtmlEncode(ZenviVia.Role.Users.UserGetTrueName(Request.QueryString["userid"])), outtype);
                }

                // ctlcpy lists every company, ctldept the departments of company cpyid, and the
                // user type the users of department deptid. Column 0 is the label and column 1 the
                // code.
                switch (stype)
                {
                    case "ctlcpy":
                        ds = da.GetDataSet("CompanyName,CompanyCode", "oaptCompany", "1=1  Order by Sor desc");
                        break;
                    case "ctldept":
                        ds = da.GetDataSet("DepartmentName,DepartmentCode", "oaptDepartment"," CompanyCode=" + SqlInt(Request.QueryString["cpyid"]) + " Order by Sor desc");
                        break;
                    default:
                        ds = da.GetDataSet("TrueName,UserId", "oaUsers", " DeptCode=" + SqlInt(Request.QueryString["deptid"]));
                        break;
                }
                sbUl.Append("<ul>\n \n");                        //权限列表
                ArrayList al = new ArrayList();

                // al holds the distinct non-empty saved codes; for example, "3,5,3," gives 3 and
                // 5. ChkPer removes each code it matches, so after the loop al holds only codes
                // missing from the candidate list.
                string[] me = userper.Split(',');           ////自己的权限 
                for (int i = 0; i < me.Length; i++)
                {
                    if (!al.Contains(me[i]) && me[i] != string.Empty)
                    {
                        al.Add(me[i]); 
                    }
                }
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sbUl.AppendFormat("<li><input type=\"checkbox\" {2} name=\"chkpermit\"  value=\"{0}\">{1}</li>\n", dr[1].ToString(), HttpUtility.HtmlEncode(dr[0].ToString()), ChkPer(al, dr[1].ToString()));
                }
                // No remainder means every saved code appeared above, so the list is closed with
                // the select-all box and save button.
                if (al.Count == 0)
                {
                    return sbUl.ToString() + "</ul><div style=\" clear:both;\"></div>    <input id=\"chkpermit\" onclick=\"iCheckAll(this)\" title=\"全选/全不选\" type=\"checkbox\" /> 全选/全不选&nbsp;&nbsp; <input id=\"Button2\" type=\"button\" onclick=\"savechk();\" value=\"保存权限\" />";
                }
                // Only numeric leftovers go into the IN list. If none are numeric, the list is
                // closed as above.
                foreach (string code in al)
                {
                      if (code != null && code != string.Empty && IsInt(code))
                        arrme = arrme + code + ",";
                }
                if (arrme != null && arrme != string.Empty)
                {
                    arrme = arrme + "0";
                }
                else
                    return sbUl.ToString() + "</ul> <div style=\" clear:both;\"></div>    <input id=\"chkpermit\" onclick=\"iCheckAll(this)\" title=\"全选/全不选\" type=\"checkbox\" /> 全选/全不选&nbsp;&nbsp; <input id=\"Button2\" type=\"button\" onclick=\"savechk();\" value=\"保存权限\" />"; 
                
                sbUl.Append("</ul> 其他<br/><ul class=\"menuul\"> \n  \n");
                if (arrme != null && arrme != string.Empty)
                {

                    // Looks up the leftover codes by ID regardless of scope. They are ticked again
                    // because they are still in al.
                    switch (stype)             //已经添加的权限
                    {
                        case "ctlcpy":
                            ds = da.GetDataSet("CompanyName,CompanyCode", "oaptCompany", " CompanyCode in(" + arrme + ") Order by Sor desc");
                            break;
                        case "ctldept":
                            ds = da.GetDataSet("DepartmentName,DepartmentCode", "oaptDepartment", " DepartmentCode in(" + arrme + ") Order by Sor desc");
                            break;
                        default:
                            ds = da.GetDataSet("TrueName,UserId", "oaUsers", " userid in(" + arrme + ")");
                            break;
                    }
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        sbUl.AppendFormat("<li><input type=\"checkbox\" {2} name=\"chkpermit\"  value=\"{0}\">{1}</li>\n", dr[1].ToString(), HttpUtility.HtmlEncode(dr[0].ToString()), ChkPer(al,dr[1].ToString()));
                    }
                }
                    sbUl.Append(" </ul>\n  \n <div style=\" clear:both;\"></div>    <input id=\"chkpermit\" onclick=\"iCheckAll(this)\" title=\"全选/全不选\" type=\"checkbox\" /> 全选/全不选&nbsp;&nbsp; <input id=\"Button2\" type=\"button\" onclick=\"savechk();\" value=\"保存权限\" />");
                return sbUl.ToString();
            }
        }

        /// <summary>
        /// Returns the checked attribute when chkper is in al and removes it, so a code ticks at
        /// most one box and al ends as the unmatched remainder. A non-empty al also resets arrme to
        /// empty. OutMenu builds arrme only after its first loop, so the list it queries with is
        /// complete.
        /// </summary>
        private string ChkPer(ArrayList al, string chkper)
        {
            if(al.Count==0)
                return string.Empty;
            arrme = "";
                    if (al.Contains(chkper))
                    {
                        al.Remove(chkper);
                        return "checked";
                    }
                    else
                    {
                        return string.Empty;
                    }
                
        }

        private static string SqlInt(string value)
        {
            // Normalizes a query value to an integer literal for SQL text; for example, " 42"
            // becomes "42". Non-numeric or out-of-range input throws FormatException or
            // OverflowException, and null throws ArgumentNullException, which stops the request.
            return int.Parse(value).ToString();
        }

        private static string SqlText(string value)
        {
            // Doubles single quotes so the value stays inside a quoted SQL literal; for example,
            // a'b becomes a''b. Null input throws.
            return value.Replace("'", "''");
        }

        private static bool IsInt(string value)
        {
            int number;
            return int.TryParse(value, out number);
        }
    } 
}
