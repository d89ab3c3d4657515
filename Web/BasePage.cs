/*
 * Shared base page that keeps the signed-in user's id, permission code and menu and banner flags
 * in session state. When the session has lost them, it refills them from the request's
 * authenticated identity. It also offers helpers that emit client script and build an attachment
 * image URL. ReturnUserId calls IsAuthenticated, which writes the session keys, so
 * ReturnPermitCode only sees a real code after that has run. The script helpers register each
 * block under a key once per page type, so a second call with the same key is ignored.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ZenviVia.Web {
	public class BasePage : Page {
		/// <summary>
		/// Returns the session user id. If the id is missing but the identity is still
		/// authenticated, IsAuthenticated refills session first. If the identity is not
		/// authenticated, a script that sends the top window to the login page is registered, and
		/// the final Convert.ToInt32 of the null session value yields 0.
		/// </summary>
		public int ReturnUserId() {
			if (Session["userid"] == null)
              {
				if (this.IsAuthenticated())
                  {
					return Convert.ToInt32(Session["userid"]);
                  }
				RunBaseJs("window.top.location='Login.aspx?info=timeout';");
              }
			return Convert.ToInt32(Session["userid"]);
		}

		public bool IsAuthenticated() {

            if (HttpContext.Current.User.Identity.IsAuthenticated)
              {
				// The identity name is stored as the user id, so ReturnUserId's Convert.ToInt32
				// needs that name to be numeric.
				Session["userid"] = HttpContext.Current.User.Identity.Name;
				Session["PermitCode"] = Role.Users.GetAllPer(HttpContext.Current.User.Identity.Name);
				Session["ismenu"] = "1";
				Session["isbanner"] = "1";
                return true;
              }
            else
              {
                return false;
              }
		}

		public string ReturnPermitCode() {
			if (Session["PermitCode"] != null)
              {
                return Session["PermitCode"].ToString();
              }
			else
              {
                // Fallback code when no permission code is in session, for example before
                // IsAuthenticated has run.
                return "0,";
              }
		}

		public void RunBaseJs(string js) {
			string theclientscript = "BaseScript";
			Type cstype = this.GetType();
			ClientScriptManager cs = this.Page.ClientScript;
			// Registration is keyed on page type plus the fixed BaseScript key, so only the first
			// script passed in a request is emitted.
			if (!cs.IsClientScriptBlockRegistered(cstype, theclientscript))
              {
                cs.RegisterClientScriptBlock(cstype, theclientscript, js, true);
              }
		}

		public void RunJs(string csname, string js) {
			Type cstype = this.GetType();
			ClientScriptManager cs = this.Page.ClientScript;
			if (!cs.IsClientScriptBlockRegistered(cstype, csname))
              {
                cs.RegisterClientScriptBlock(cstype, csname, js, true);
              }
		}

		public void RunJsPageEnd(string csname, string js) {
			Type cstype = this.GetType();
			ClientScriptManager cs = this.Page.ClientScript;
			if (!cs.IsClientScriptBlockRegistered(cstype, csname))
              {
                // Startup scripts are rendered at the end of the form, after the page's elements,
                // while RunJs blocks render near the top.
                cs.RegisterStartupScript(cstype, csname, js, true);
              }
		}

		protected string GetImageUrl(string _id) {
            string mysql = "SELECT [FileName],[FilePath],[FileExt] FROM [oaAddons] WHERE AddonID=@AddonID";
            // A null id is sent as an empty string.
            DataSet ds = Data.SqlHelper.ExecuteDataset(Role.SystemConfig.ConnectionString, CommandType.Text, mysql, new SqlParameter("@AddonID", _id ?? string.Empty));
            if (ds.Tables[0].Rows.Count > 0)
              {
                // Column 1 is FilePath and column 0 is FileName, following the SELECT order. The
                // '..' prefix makes the root-relative path work from a page one folder deep, so
                // '/Upload/x/' plus 'a' gives '../Upload/x/a'. FileExt is fetched but not
                // appended.
                return ".." + ds.Tables[0].Rows[0][1].ToString() + ds.Tables[0].Rows[0][0].ToString();
              }
            else
              {
                return "../images/vehicle_default.jpg";
              }
        }
	}
}
