/*
 * Edits or inserts a report through FormView1 and SqlDataSource1. On the first GET the action
 * query value picks edit or insert mode, and any other value keeps the FormView's default mode.
 * Before an update, the chosen dnum option replaces the TypeId parameter, and a successful update
 * shows an alert and returns to send_report.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace ZenviVia.Web.reports
{
    public partial class edit : System.Web.UI.Page
    {
        int dnumid;//单位类型id
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["action"] != null)
                {
                    if (Request.QueryString["action"] == "edit")
                    {
                        FormView1.ChangeMode(FormViewMode.Edit);
                    }
                    else if (Request.QueryString["action"] == "insert")
                    {
                        FormView1.ChangeMode(FormViewMode.Insert);
                    }
                }
            }
            ((TextBox)FormView1.FindControl("notify_name")).Attributes.Add("onfocus", "createtitle()");
        }
        //输出js函数
        public string outJs(int id)
        {
            // Builds a script tag that calls the client function setSel with the id, so an id of 3
            // gives setSel(3);.
            return "<script type=\"text/javascript\">setSel(" + id + ");</script>";
        }

        /// <summary>
        /// TypeId is one more than the zero-based index selected in dnum, so the first option
        /// stores 1 and the third stores 3.
        /// </summary>
        protected void FormView1_ItemUpdating(object sender, EventArgs e)
        {
            //带回的单位类型值
            dnumid = ((HtmlSelect)FormView1.FindControl("dnum")).SelectedIndex +1;

            //替换通过FormView Insert Templeat 插入的 文本上报单位类型id
            this.SqlDataSource1.UpdateParameters["TypeId"].DefaultValue = dnumid.ToString();
        }

        protected void FormView1_ItemUpdated(object sender, FormViewUpdatedEventArgs e)
        {
            // The alert and redirect happen only when the update raised no exception.
            if (e.Exception == null)
            {
                Response.Write("<script type='text/javascript'>alert('报告修改成功');window.location.href='send_report.aspx';</script>");
            }
        }
    }
}
