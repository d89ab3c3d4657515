/*
 * Builds a monthly login report as an HTML table. The first load fills the year and month lists.
 * The search button adds a header row, then one row per user, taking users from the narrowest
 * filter set: a single user, else a department, else a company. OutRow reads the days of the
 * chosen month on which a user has login records and splits all days of that month into days with
 * and days without a login, marking weekend days. The shared DataAccess field serves both the
 * user-list queries and the per-user query.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZenviVia.Web
{
    /// <summary>
    /// 创建登录记录的统计页面
    /// </summary>
public partial class LoginCount : System.Web.UI.Page
{
    ZenviVia.Data.DataAccess data = new ZenviVia.Data.DataAccess();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Filling the lists only on the first request keeps the user's selection across
            // postbacks.
            ZenviVia.Role.Tools.SetPageDate(DdlYear, DdlMonth);
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        DataTable dt;
        // The header row is added before any filter check, so it appears even when no filter is
        // set and no data rows follow.
        HtmlTableRow thr = new HtmlTableRow();
        HtmlTableCell thc1 = new HtmlTableCell();
        HtmlTableCell thc2 = new HtmlTableCell();
        HtmlTableCell thc3 = new HtmlTableCell();
        thc1.Controls.Add(new LiteralControl("姓名"));
        thc1.Width = "50px";
        thc2.Controls.Add(new LiteralControl("登录日期"));
        thc2.Width = "75%";
        thc3.Controls.Add(new LiteralControl("未登录日期"));
        thr.Cells.Add(thc1);
        thr.Cells.Add(thc2);
        thr.Cells.Add(thc3);
        Table1.Rows.Add(thr);
        // Both "" and "0" count as nothing chosen; the company branch runs only when neither a
        // user nor a department is chosen.
        if (DropDownList3.SelectedValue == "" || DropDownList3.SelectedValue == "0")
        {
            if (DdlDept.SelectedValue == "" || DdlDept.SelectedValue == "0" )
            {
                if (DdlCompy.SelectedValue != "0"  && DdlCompy.SelectedValue != "")
                {

                    // The join lists every user whose department belongs to the chosen company.
                    dt = data.GetDataSet("u.UserId", " oaUsers u inner join oaptDepartment p on u.DeptCode=p.DepartmentCode ", " p.CompanyCode=" + Convert.ToInt32(DdlCompy.SelectedValue)).Tables[0];
                    foreach (DataRow rw in dt.Rows)
                    {
                        Table1.Rows.Add(OutRow(DdlYear.SelectedValue, DdlMonth.SelectedValue, rw[0].ToString()));
                    }
                // Returning here keeps the department and user checks below from adding rows a
                // second time.
                return;
                 }
             }
         }
        if (DropDownList3.SelectedValue == "" || DropDownList3.SelectedValue == "0")
        {
            if (DdlDept.SelectedValue != "0" && DdlDept.SelectedValue != "")
            {
                dt = data.GetDataSet("UserId", "oaUsers", " DeptCode=" + Convert.ToInt32(DdlDept.SelectedValue)).Tables[0];
                foreach (DataRow rw in dt.Rows)
                {
                    Table1.Rows.Add(OutRow(DdlYear.SelectedValue, DdlMonth.SelectedValue, rw[0].ToString()));
                }
            return;
            }
        }
        // Reached with a user chosen, or with no filter at all, in which case only the header row
        // is shown.
        if (DropDownList3.SelectedValue != "0" && DropDownList3.SelectedValue != "")
        {
            Table1.Rows.Add(OutRow(DdlYear.SelectedValue, DdlMonth.SelectedValue, DropDownList3.SelectedValue));
        }
    }
    protected HtmlTableRow OutRow(string year, string month, string userid)
    {
        // Returns one day-of-month value per login record, so several logins on one day give
        // repeated values; the flag array below collapses them.
        DataSet ds = data.getDataSet("select DATEPART(day,LoginDate)  from oaLoginCount where DATEPART(month,LoginDate)=" + Convert.ToInt32(month)
                                                                                     + " and DATEPART(year,LoginDate)=" + Convert.ToInt32(year)
                            + " and userid=" + Convert.ToInt32(userid));
        // Indexed directly by day number 1 to 31, so 32 slots are needed and slot 0 stays unused.
        int[] dates = new int[32];
        foreach (DataRow rw in ds.Tables[0].Rows)
        {
            // For example, records on days 3, 3 and 17 set dates[3] and dates[17] to 1.
            dates[Convert.ToInt16(rw[0])] = 1;
        }
        StringBuilder ld = new StringBuilder();
        StringBuilder lm = new StringBuilder();



            // The bound comes from DaysInMonth; for February 2024 it is 29, so days past the end
            // of the month never appear in either list.
            for (int i = 1; i <= DateTime.DaysInMonth(Convert.ToInt16(year), Convert.ToInt16(month)); i++)
            {
                if (dates[i] == 1)
                {
                    ld.AppendFormat("&nbsp{0}日", i);
                }
                else
                {
                    // The date is built only for days without a login, to find the weekday.
                    DateTime dtime = Convert.ToDateTime(year + "-" + month + "-" + i);
                    // Saturdays and Sundays get a weekday character in parentheses after the day
                    // number; other days get the number alone.
                    if (dtime.DayOfWeek == DayOfWeek.Saturday)
                    {
                        lm.AppendFormat("&nbsp{0}日({1})", i, "六");
                    }
                    else if (dtime.DayOfWeek == DayOfWeek.Sunday)
                    {
                        lm.AppendFormat("&nbsp{0}日({1})", i, "日");
                    }
                    else
                    {
                        lm.AppendFormat("&nbsp{0}日", i);
                    }
                }
            }
        
        HtmlTableRow newRow = new HtmlTableRow();
        HtmlTableCell htc1 = new HtmlTableCell();
        HtmlTableCell htc2 = new HtmlTableCell();
        HtmlTableCell htc3 = new HtmlTableCell();
        htc1.Width = "50px";
        htc2.Width = "75%";
        htc1.Controls.Add(new LiteralControl(ZenviVia.Role.Users.UserGetTrueName(userid)));
        // The trailing &nbsp; keeps a cell from being empty when no day falls into it.
        htc2.Controls.Add(new LiteralControl(ld.ToString() +"&nbsp;"));
        htc3.Controls.Add(new LiteralControl(lm.ToString()+"&nbsp;"));
        newRow.Cells.Add(htc1);
        newRow.Cells.Add(htc2);
        newRow.Cells.Add(htc3);
        return newRow;
    }
}
}
