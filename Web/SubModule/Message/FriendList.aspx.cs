/*
 * Page for the session user's friend list. Changing the list type reloads the page with a type
 * query value. The add button adds the user picked in the cascading drop-downs as a friend of the
 * session user, then reloads the page with type 0.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Role;
using ZenviVia.Data;
using ZenviVia.Web;

namespace ZenviVia.Web.SubModule.Message
{
    public class FriendList : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected DropDownList DdlCompy;
        protected DropDownList DdlDept;
        protected DropDownList DropDownList3;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown1;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown2;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown3;
        protected HtmlInputButton Button1;
        protected Label Label3;
        protected DropDownList ListType;
        protected Button SelectType;
        protected GridView GridView1;
        protected SqlDataSource SqlDataSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void ButtonChangType_Click(object sender, EventArgs e)
        {
            Response.Redirect("FriendList.aspx?type=" + ListType.SelectedValue);
        }

        protected void Button1_ServerClick(object sender, EventArgs e)
        {
            // Requires userid in session; if it is missing, ToString throws.
            Users.AddFriend(Session["userid"].ToString(), DropDownList3.SelectedValue, "1");
            string js = "<script language='javascript'>alert('添加成功!')</script>";
            ClientScript.RegisterStartupScript(js.GetType(), "Alert", js);
            Response.Redirect("FriendList.aspx?type=0");
        }
    }
}
