/*
 * Saves a new mail account for the session user through the AddMail stored procedure. If the
 * default box is checked, the user's existing default accounts are cleared first and the new one
 * is stored with IsDefault 1; otherwise isDefault keeps its initial 0. On success the page
 * redirects to itself, and on an exception the error is logged.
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
using ZenviVia.Role;

namespace ZenviVia.Web.SubModule.MailBox
{
    public partial class MailSet : System.Web.UI.Page
    {
        private ZenviVia.Data.DataAccess data = new ZenviVia.Data.DataAccess();
        /// <summary>
        /// Stays 0 unless the default box is checked, and is sent as the bit parameter.
        /// </summary>
        private int isDefault;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void NewMailSet_Click(object sender, EventArgs e)
        {
            if (CheckBox1.Checked)
            {
                // Runs before the insert, so the new account becomes the user's only one marked
                // default.
                data.UpdateRow("oaMailSet", "IsDefault=0 WHERE IsDefault=1 AND userid=" + Session["userid"].ToString());
                isDefault = 1;
            }

            // The field values are trimmed, and each is sent as an NVarChar of size 50.
            SqlParameter[] parms = { data.MakeInParam("@UserID", SqlDbType.Int, 0, Convert.ToInt32(Session["userid"])),
                                     data.MakeInParam("@Mail",SqlDbType.NVarChar,50,TextBox1.Text.Trim()),
                                     data.MakeInParam("@Pass",SqlDbType.NVarChar,50,TextBox2.Text.Trim()),
                                     data.MakeInParam("@Smtp",SqlDbType.NVarChar,50,TextBox3.Text.Trim()),
                                     data.MakeInParam("@Pop",SqlDbType.NVarChar,50,TextBox4.Text.Trim()),
                                     data.MakeInParam("@IsDefault",SqlDbType.Bit,0,isDefault),
                                     data.MakeInParam("@Name",SqlDbType.NVarChar,50,TextBox5.Text.Trim())

                                   };
            try
            {
                data.RunProc("AddMail", parms);
                Response.Redirect("MailSet.aspx");
            }
            catch (Exception ex)
            {
                ZenviVia.Role.Error.Log(ex.ToString());
            }
            finally
            {
                // The data object is dropped after a single attempt; nothing later in this handler
                // uses it.
                data = null;
            }
        }
    }
}
