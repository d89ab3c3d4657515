/*
 * Runs the main frame page after login. Page_Load first makes sure a session user exists, then
 * handles the switch query value that lets one user act as another account that has authorized
 * them. The markup's helpers ShowTop, ShowHelp and ShowButton write header HTML straight into the
 * response. Switching lives entirely in session state: userid is the acting account, myid the
 * account that started switching, and PermitCode the permission list of the acting account.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Data.SqlClient;

using ZenviVia.Data;
using ZenviVia.Documents;

namespace ZenviVia.Web
{
    public class Main_Default : BasePage
    {
        protected LeftMenu LeftMenu1;
        protected HtmlForm Form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing userid sends the request away; Response.Redirect ends the response by
            // default, so nothing below runs for such requests.
            if (Session["userid"] == null)
            {
                if (IsAuthenticated())   //如果是通过新d业务系统登录的撅这个session会失效,在次验证
                {
                    Response.Redirect(Request.Url.ToString(), true);
                    return;
                }
                Response.Redirect("/Login.aspx?info=timeout");
                return;
            }
            int switchid;
            // switch=me restores the account saved in myid and reloads its full permissions.
            // Clearing myid also removes the switch-back link that ShowTop writes.
            if (Request.QueryString["switch"] == "me" && Session["myid"] != null)
            {
                Session["userid"] = Session["myid"];
                Session["PermitCode"] = ZenviVia.Role.Users.GetAllPer(Session["myid"].ToString());
                Session["myid"] = null;
                Session["ismenu"] = "1";
            }
            else if (int.TryParse(Request.QueryString["switch"], out switchid))
            {
                string permits = "";
                // Collects the permit codes of authorization rows whose start and end times
                // enclose the current time, with UserID equal to switchid and AuthID equal to the
                // acting user. For example, rows "A" and "B" give "A,B,".
                foreach (DataRow dr in new DataAccess().GetDataSet("PermitCode", "oaptUserAuthorized", "(StarTime < GETDATE()) AND (EndTime > GETDATE()) AND UserID = " + switchid + " AND [AuthID] = " + Session["userid"]).Tables[0].Rows)
                    permits += dr["PermitCode"] + ",";
                if (permits != "")
                {
                    // The ?? keeps the first saved account when switching again from an already
                    // switched session, so switch=me returns to the account that started the first
                    // switch.
                    Session["myid"] = Session["myid"] ?? Session["userid"];
                    Session["userid"] = switchid.ToString();
                    Session["PermitCode"] = ZenviVia.Role.Tools.GetDistValues(permits);
                    Session["ismenu"] = "1";
                }
            }
        }

        public void ShowHelp()
        {
            if (ZenviVia.Role.Users.UserUpPos(ReturnUserId(), "员工"))
            {
                Response.Write(
                    "  <a href=\"Help/OA管理层使用帮助.doc\">帮助</a> <font style=\"color:Gray\">|</font> ");
            }
            else
            {
                Response.Write(
                   "  <a href=\"Help/OA普通用户使用帮助.doc\">帮助</a> <font style=\"color:Gray\">|</font> ");
            }
        }
        public void ShowTop()
        {
            int _userid = ReturnUserId();

            string[] _info = ZenviVia.Role.Users.UserGetInfo(_userid.ToString());

            // Response.End stops the page here, so _info is only indexed when user info was found.
            // Element 1 is written as the department and element 3 as the position.
            if (_info == null)
            {
                Response.Write("账户无法登录，请联系管理员解决！");
                Response.End();
            }
            string switchback = "";
            if (Session["myid"] != null && Session["myid"].ToString() != string.Empty)
            {
                switchback=" <font style=\"color:Gray\">|</font> <a href=\"/Main_Default.aspx?switch=me\">切换回原帐号</a>  ";
            }
            Response.Charset = "utf-8";
            Response.Write(" 姓名:");
            Response.Write(ZenviVia.Role.Users.UserGetTrueName(ReturnUserId().ToString()));
            Response.Write(" <font style=\"color:Gray\">|</font> 部门:");
            Response.Write(_info[1]);
            Response.Write(" <font style=\"color:Gray\">|</font> 职位:");
            Response.Write(_info[3]);
            Response.Write(switchback);
        }

        public void ShowButton()
        {
            if (ZenviVia.Role.Users.IsPermit(ReturnUserId().ToString(), "Message_List"))
            {
                Response.Write( " <a href=\"javascript:fGotoifm('/SubModule/Message/sms_list.aspx');\" title=\"短信中心\"><span class=\"img3\"></span></a>");
            }
        }
    }
}
