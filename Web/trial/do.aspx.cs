/*
 * When action=pass, marks the trial entry given by nid as passed through Try.CheckPass, then
 * alerts and returns to the trial management page. A missing nid alerts a parameter error and
 * closes the window, and a nid with any other action does nothing.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZenviVia.Data;
using ZenviVia.Model;
using ZenviVia.Role;
namespace ZenviVia.Web.trial
{
public class _do : System.Web.UI.Page
{
protected UserAllow UserAllow1;
protected HtmlForm form1;
protected FormView FormView1;
protected SqlDataSource SqlDataSource1;

private Try tr = new Try();
 protected void Page_Load(object sender, EventArgs e)
 {
 if (!IsPostBack)
 {

if ( Request.QueryString["nid"] != null && Request.QueryString["nid"] != string.Empty)
{
if ( Request.QueryString["action"] != null && Request.QueryString["action"]=="pass")
{
  if (tr.CheckPass(Convert.ToInt32(Request.QueryString["nid"])))
  {
 Response.Write("<script type='text/javascript'>alert('已通过审核');window.location.href='../SubModule/Trial_Manage/trial_manage.aspx';</script>");
  }
  else
  {
   // On failure the page ends right after the alert, so nothing else is rendered.
   Response.Write("<script type='text/javascript'>alert('设置失败');</script>");
  Response.End();
 }
}

}
else
  {
    Response.Write("<script type='text/javascript'>alert('参数错误');window.close();</script>");
  }

  }

 }
  }
}
