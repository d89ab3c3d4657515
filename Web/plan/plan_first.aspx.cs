/*
 * Shows a month calendar of the plans the session user manages. Each plan appears as a link on the
 * day it was created, colored by its progress and status. Calendar1_OnInit loads the chosen month
 * and the month before into the ds field before any day is drawn. For each day,
 * Calendar1_OnDayRender calls GetCell, which filters ds down to that date. The month comes from
 * the y and m query values, or the current month when y is missing; changing the drop-downs
 * reloads the page with new values.
 */
using System;
using System.Data;
using ZenviVia.Data;
using ZenviVia.Role;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
namespace ZenviVia.Web.plan
{
    public partial class plan_first : System.Web.UI.Page
    {
        /// <summary>
        /// ds is filled in Calendar1_OnInit and read by GetCell while days render. tmptime is
        /// scratch space used only inside GetCell.
        /// </summary>
        DataAccess data = new DataAccess();
        DataSet ds = new DataSet();
        string tmptime;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Copies the user id into Session "mid" on each first load.
                Session["mid"] = Session["userid"];
                Tools.SetPageDate(DdlYear, DdlMonth);
                if (string.IsNullOrEmpty(Request.QueryString["y"]))
                {
                    Calendar1.VisibleDate = System.DateTime.Now.Date;
                }
                else
                {
                    // y and m are expected together. With y but no m, int.Parse throws here and in
                    // Calendar1_OnInit.
                    this.DdlYear.SelectedValue = Request.QueryString["y"];
                    this.DdlMonth.SelectedValue = Request.QueryString["m"];
                    Calendar1.VisibleDate = new System.DateTime(int.Parse(Request.QueryString["y"]), int.Parse(Request.QueryString["m"]), 1);

                }               
            }
         
        }

        protected void Calendar1_SelectionChanged(object sender, EventArgs e)
        {

        }
  
        /// <summary>
        /// Runs during the calendar's Init, before Page_Load, so the query reads the query string
        /// directly instead of the drop-downs.
        /// </summary>
        protected void Calendar1_OnInit(object sender, EventArgs e)
        {
            Calendar1.WeekendDayStyle.CssClass = "weekend";
            if (string.IsNullOrEmpty(Request.QueryString["y"]))
            {
                // Loads the previous month as well so leading days from it can show plans. In
                // January, the previous month becomes 0 and matches no rows, so leading December
                // days stay empty.
                ds = data.GetDataSet("PlanID,PlanName,PlanCompletedPercent,PlanStatus,PlanCreateTime,PlanCreaterId", "oaPlan", " year(PlanCreateTime)=" + DateTime.Now.Date.Year + " and (month(PlanCreateTime)=" + DateTime.Now.Date.Month+" or  month(PlanCreateTime)=" + (System.DateTime.Now.Date.Month-1) + ") and  PlanManagerID=" + Session["userid"].ToString() + "");
            }
            else
            {
                ds = data.GetDataSet("PlanID,PlanName,PlanCompletedPercent,PlanStatus,PlanCreateTime,PlanCreaterId", "oaPlan", " year(PlanCreateTime)=" + int.Parse(Request.QueryString["y"]) +" and (month(PlanCreateTime)=" + int.Parse(Request.QueryString["m"]) + " or  month(PlanCreateTime)=" + (int.Parse(Request.QueryString["m"]) - 1) + ") and  PlanManagerID=" + Session["userid"].ToString() + "");
            }
        }

        /// <summary>
        /// Days of the next month are blanked. Leading days of the previous month keep their link,
        /// styled othermonth. The comparison works whether VisibleDate is the first of the month or
        /// today's date.
        /// </summary>
        protected void Calendar1_OnDayRender(object sender, DayRenderEventArgs e)
        {
            if (e.Day.IsOtherMonth)
            {
                if (e.Day.Date < Calendar1.VisibleDate.Date)
                {

                    e.Cell.Text = "<span class=\"othermonth\" onclick=\"javascript:wo('plan_list.aspx?time=" + string.Format("{0:yyyy-MM-dd}", e.Day.Date) + "',650,430,0,1,'yes');\">" + e.Day.Date.Day + "</span>" +
                                  GetCell(e);
                }
                else
                {
                    e.Cell.Text = "";
                }
            }
            else
            {
                e.Cell.Text = "<span onclick=\"javascript:wo('plan_list.aspx?time=" + string.Format("{0:yyyy-MM-dd}", e.Day.Date) + "',650,430,0,1,'yes');\">" + e.Day.Date.Day + "</span>" + GetCell(e);
            }
        }

        private string GetCell(DayRenderEventArgs e)
        {
            string result = "<ul ";
            string pstr = "font-black";

            // Selects rows whose PlanCreateTime falls from the day's midnight up to, but not
            // including, the next day's midnight, ordered by PlanID.
            DataRow[] rows =
                ds.Tables[0].Select(
                    "PlanCreateTime>='" + string.Format("{0:yyyy-MM-dd}", e.Day.Date) + "' and   PlanCreateTime<'" +
                    string.Format("{0:yyyy-MM-dd}", e.Day.Date.AddDays(1)) + "'", "PlanID");

            // Only a day with no plans gets a click handler on the list, which opens the insert
            // page for that date.
            if (rows.Length == 0)
            {
                result = result + " style=\"cursor:pointer; _cursor:hand;\" onclick=\"javascript:wo('plan_second.aspx?action=insert&time=" +
                         string.Format("{0:yyyy-MM-dd}", e.Day.Date) + "',650,430,0,1,'yes');\" ";
            }

            result = result + ">";

            foreach (DataRow r in rows)
            {
                // Four cases: percent 0 with status 0 is black; percent 0 with another status is
                // red; another percent with status 0 is blue; both non-zero is brown. The tests
                // compare text, so any value whose text is not exactly "0" counts as non-zero.
                if (r["PlanCompletedPercent"].ToString() == "0" && r["PlanStatus"].ToString() == "0")
                {
                    pstr = "font-black";
                }
                if (r["PlanCompletedPercent"].ToString() == "0" && r["PlanStatus"].ToString() != "0")
                {
                    pstr = "font-red";
                }
                if (r["PlanCompletedPercent"].ToString() != "0" && r["PlanStatus"].ToString() == "0")
                {
                    pstr = "font-blue";
                }
                if (r["PlanCompletedPercent"].ToString() != "0" && r["PlanStatus"].ToString() != "0")
                {
                    pstr = "font-brown";
                }

                tmptime = string.Format("{0:t}", DateTime.Parse(r["PlanCreateTime"].ToString()));
                if (tmptime == "0:00")
                {
                    tmptime = "";
                }

                // r[1] is PlanName by its place in the select list. Rows with an empty name are
                // skipped, and names are HTML-encoded before output.
                if (r[1].ToString() != string.Empty)
                {
                    result = result + "<li>△<a class=" + pstr + " target='_blank' onclick=\"javascript:wo('plan_list.aspx?" +
                             "action=edit&time=" + string.Format("{0:yyyy-MM-dd}", e.Day.Date) +
                             "',650,430,0,1,'yes');\" >" + Server.HtmlEncode(r[1].ToString()) + "</a></li>";
                }
            }
            result = result + "</ul>";
            return result;
        }

        protected void DdlMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Redirects only when both lists hold a real choice rather than their placeholder
            // item.
            if (DdlYear.SelectedValue != "选择年份" && DdlMonth.SelectedValue != "选择月份")
            {
                Response.Redirect(string.Format("plan_first.aspx?y={0}&m={1}", DdlYear.SelectedValue, DdlMonth.SelectedValue));
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
             Response.Redirect("../mp/man_plan.aspx?s=" + this.txtTitle.Text.Trim());
        }
    }
}
