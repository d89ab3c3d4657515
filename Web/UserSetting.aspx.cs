/*
 * Runs the user settings page. It picks the active tab from query values and hides the user-switch
 * controls when no current authorization has the signed-in user's ID as AuthID. Its handlers
 * switch to an authorized user, save an alert type and change the password. A failed password
 * change redirects back with info=repassfail, which Page_Load turns into the error label.
 */
using System;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Web
{
    public partial class UserSetting : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && !string.IsNullOrEmpty(Request.QueryString["info"]))
            {
                if (Request.QueryString["info"] == "repassfail")
                    Label2.Text = "原始密码错误！";
                TabContainer1.ActiveTabIndex = 2;
            }
            // Any non-empty myid session value ends the response here, before the tabs are set up.
            if (Session["myid"] != null && Session["myid"].ToString() != string.Empty)
            {
                Response.End();
            }
            // Runs after the info check, so t=2 overrides the tab chosen there.
            if (Request.QueryString["t"] != null && Request.QueryString["t"].Equals("2"))
            {
                this.TabContainer1.ActiveTabIndex = 1;
            }

            DataAccess data = new DataAccess();
            // Looks for one oaptUserAuthorized row whose AuthID is the current user and whose
            // StarTime to EndTime window contains the current time; if there is none, the switch
            // list, the switch button and the fourth tab are hidden.
            if (data.getDataSet("SELECT top 1  oaUsers.TrueName, oaptUserAuthorized.UserID " +
                "FROM oaptUserAuthorized INNER JOIN " +
                "oaUsers ON oaptUserAuthorized.UserID = oaUsers.UserID " +
                " WHERE (oaptUserAuthorized.StarTime < GETDATE()) AND (oaptUserAuthorized.EndTime > GETDATE()) AND oaptUserAuthorized.[AuthID] = " + Session["userid"].ToString()
                ).Tables[0].Rows.Count == 0)
            {
                DropDownList1.Visible = false;
                BtnSwitch.Visible = false;
                TabContainer1.Tabs[3].HeaderText = string.Empty;
                TabContainer1.Tabs[3].Visible = false;
            }
        }

        protected void BtnSwitch_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                ((ZenviViaWeb)Master).RunJs("window.top.location='Main_Default.aspx?switch=" + DropDownList1.SelectedValue + "';");
            }
            else
            {
                ((ZenviViaWeb)Master).RunJs("alert(\"请选择要切换用户!\");");
            }
        }

        protected void AlertSwitch_Click(object sender, EventArgs e)
        {
            Users.SetAlertType(Convert.ToInt32(asdf.SelectedValue), Convert.ToInt32(Session["userid"]));
        }

        protected void ChangePasswordPushButton_Click(object sender, EventArgs e)
        {
            DataAccess da = new DataAccess();
            // The WHERE clause matches the encrypted current password as well as the user, so a
            // wrong current password matches no row; a false result from UpdateRow sends the user
            // back with repassfail.
            if (da.UpdateRow("oaUsers", "Password='" + Tools.Encrypt(ChangePassword1.NewPassword) + "' WHERE UserID=" + Session["userid"].ToString() +
                    " AND Password='" + Tools.Encrypt(ChangePassword1.CurrentPassword) + "'"))
            {

                Response.Redirect("Login.aspx?info=repassok");
            }
            else
            {
                Response.Redirect("UserSetting.aspx?info=repassfail");
            }
        }
    }
}
