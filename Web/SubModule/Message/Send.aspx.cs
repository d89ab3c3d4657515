/*
 * Sends an internal message from the session user to the comma-separated ids in the hidden ToIDS
 * field, then shows a one-time alert. A first GET that carries both id and name query values
 * prefills the hidden id field and the visible name field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Role;

namespace ZenviVia.Web.SubModule.Message
{
    public partial class Send : System.Web.UI.Page
    {
        SMS smsbox = new SMS();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && Request.QueryString["id"] != null && Request.QueryString["name"] != null)
            {
                ToIDS.Value = Request.QueryString["id"];
                ToIDSValue.Value = Request.QueryString["name"];
            }
        }

        protected void SendMsgButton_Click(object sender, EventArgs e)
        {
            // Each comma-separated id becomes one recipient entry, and an empty field still yields
            // one empty string.
            smsbox.SendSMSs(Session["userid"].ToString(), ToIDS.Value.Split(new Char[] { ',' }), Topic.Text, Contxt.Text, "0");

            String csname1 = "msgScript";
            Type cstype = this.GetType();
            ClientScriptManager cs = Page.ClientScript;

            // 检查脚本是否已经注册。
            if (!cs.IsClientScriptBlockRegistered(cstype, csname1))
            {
                String cstext1 = "alert('发送成功！');";

                cs.RegisterClientScriptBlock(cstype, csname1, cstext1, true);
            }

        }
    }
}
