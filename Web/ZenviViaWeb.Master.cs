/*
 * Keeps the session filled for every page using this master. When session userid is empty, a
 * Forms-authenticated user gets the session rebuilt and the page reloaded; anyone else is sent to
 * the login page with a timeout flag. At PreRender, the page title goes into the subject label and
 * the browser title is wrapped in the prefix format. RunJs registers at most one script block per
 * master type and request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Role;

namespace ZenviVia.Web
{
    public class ZenviViaWeb : System.Web.UI.MasterPage
    {
        /// <summary>
        /// 标题前缀
        /// </summary>
        const string HEADER_PREFIX = "傲博办公自动化系统 : {0}";

        protected HtmlHead Head1;
        protected Label masterPageSubject;
        protected ContentPlaceHolder ContentPlaceHolder1;

        protected void Page_Init(object sender, EventArgs e)
        {
            if ((Session["userid"] == null || Session["userid"].ToString() == string.Empty))
            {
                if (HttpContext.Current.User.Identity.IsAuthenticated)//如果已登陆，则通过Forms验证处理页面
                {
                    
                    // Pages such as the message list convert this value with Convert.ToInt32, so
                    // the authenticated name has to be the numeric user id.
                    Session["userid"] = HttpContext.Current.User.Identity.Name;
                    Session["PermitCode"] = Users.GetAllPer(Session["userid"].ToString());
                    Session["ismenu"] = "1";
                    Session["isbanner"] = "1";
                    // Reloading the same URL runs the page again, this time with the session
                    // already filled.
                    Response.Redirect(this.Request.Url.ToString());
                }
                else
                {
                    // window.top makes a page shown inside a frame replace the whole window.
                    RunJs("window.top.location='/Login.aspx?info=timeout';");
                }
            }
        }

        #region Page_PreRender
        /// <summary>
        /// 页面预处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreRender(object sender, EventArgs e)
        {
        
            //左上角判断
            masterPageSubject.Text =  this.Page.Title;
            //更改标题
            this.Page.Header.Title = String.Format(HEADER_PREFIX, Page.Header.Title);

        }
        #endregion

        /// <summary>
        /// PreRender runs after the content page's Page_Load, so titles set there, as New.aspx
        /// does, reach the label. Page.Title reads the header title, so the label is set first and
        /// gets the title without the prefix.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #region RunJs
        /// <summary>
        /// 运行JS代码
        /// </summary>
        /// <param name="js">脚本</param>
        public void RunJs(string js)
        {
            // With a fixed key, a second RunJs call in the same request is ignored. The last
            // argument true makes the framework add the script tags.
            string key = "MasterScript";
            Type type = this.GetType();
            ClientScriptManager cs = Page.ClientScript;
            if (!cs.IsClientScriptBlockRegistered(type, key))
            {
                cs.RegisterClientScriptBlock(type, key, js, true);
            }
        
        }
        #endregion
    }
}
