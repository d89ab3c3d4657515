/*
 * Upload page that saves one posted file under a per-day folder, records it as an attachment
 * through Addon and writes script into its parent window's form. The id and nm fields name the
 * parent form's inputs that collect attachment ids and file names. Submit_Click appends the new id
 * and name to those inputs. Page_Load registers a Clean function on every request that empties
 * both inputs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Data;
using ZenviVia.Role;
using System.IO;

namespace ZenviVia.Web {
	public class Upload : System.Web.UI.Page {
		protected HtmlForm form1;
		protected FileUpload Addon1;
		protected Button Submit;
		private Addon ao = new Addon();
		private string id { get { return (string)ViewState["id"]; } set { ViewState["id"] = value; } }
		private string nm { get { return (string)ViewState["nm"]; } set { ViewState["nm"] = value; } }
		private string sm;

		protected void Page_Load(object sender, EventArgs e) {
			if (Request.QueryString["id"] != null && Request.QueryString["id"] != String.Empty) {
				// Both values are JavaScript-string-encoded because they go inside quoted script
				// strings. Without an id parameter, fixed master-page control names are used.
				id = HttpUtility.JavaScriptStringEncode(Request.QueryString["id"]);
				nm = HttpUtility.JavaScriptStringEncode(Request.QueryString["nm"]);
			} else {
				id = "ctl00$ContentPlaceHolder1$Addons";
				nm = "ctl00$ContentPlaceHolder1$AddonName";
			}
			// Clean empties the parent's name and id inputs.
			RunJs("function Clean(){parent.aspnetForm['" + nm + "'].value='';parent.aspnetForm['" + id + "'].value='';}", "UploadScript");
		}
		public void RunJs(string js, string csname) {
			Type cstype = this.GetType();
			ClientScriptManager cs = this.Page.ClientScript;
			if (!cs.IsClientScriptBlockRegistered(cstype, csname)) {
				cs.RegisterClientScriptBlock(cstype, csname, js, true);
			}
		}

		protected void Submit_Click(object sender, EventArgs e) {
			bool flag = false;
			Int32 addonid = 0;
			DateTime dnow = DateTime.Now;
			string script = string.Empty;

			// Folders use unpadded year, month and day numbers, so day 5 of month 3 goes under
			// ~/Upload/<year>/3/5/.
			string manpath = Server.MapPath("~/Upload/" + dnow.Year + "/" + dnow.Month + "/" + dnow.Day + "/");
			if (!Directory.Exists(manpath)) {
				Directory.CreateDirectory(manpath);
			}

			//判断文件路径
			if (Addon1.PostedFile.ContentLength != 0 && Addon1.HasFile) {
				// Reached only for a non-empty file. The extension is lower-cased so that '.JPG'
				// matches '.jpg'.
				string fileext = Path.GetExtension(Addon1.FileName).ToLower();
				string[] keysExt = { ".gif", ".png", ".jpeg", ".jpg", ".zip", ".doc", ".rar", ".xls", ".wps", ".docx", ".ppt", ".pps", ".txt", ".swf", ".bmp", ".xlsx", ".pdf" };
				// The whole whitelist is scanned; flag stays false for any extension not listed,
				// including a name without one.
				for (int i = 0; i < keysExt.Length; i++) {
					if (fileext == keysExt[i]) { flag = true; }
				}

				if (flag) {
					// On disk, the original name is prefixed with a yyyyMMddHHmmss timestamp and
					// an underscore.
					Addon1.PostedFile.SaveAs(manpath +dnow.ToString("yyyyMMddHHmmss")+"_"+ Addon1.FileName);

					ao.Userid = Convert.ToInt32(Session["userid"]);
					// The stored FileName drops the extension, which is kept separately in
					// FileExt, while the file on disk keeps it. BasePage.GetImageUrl joins only
					// path and FileName.
					ao.FileName = dnow.ToString("yyyyMMddHHmmss")+"_"+Path.GetFileNameWithoutExtension(Addon1.FileName);
					ao.FilePath = "/Upload/" + dnow.Year + "/" + dnow.Month + "/" + dnow.Day + "/";
					ao.FileExt = fileext;
					ao.FileSize = 0;
					ao.FileReadme = "";
					ao.IsPhoto = 0;
					ao.AddTime = System.Convert.ToString(dnow);
					ao.FileRemark = "";
					ao.IsSave = 0;
					ao.PhotoFile = "";
					ao.DocumentID = 0;
					ao.PhotoWidth = 0;
					ao.PhotoHeight = 0;
					ao.ViewNum = 0;
					ao.IsDel = 0;
					ao.PhotoTitle = "";
					ao.OriginFileName = Addon1.FileName;
					ao.MainID = 0;

					// AddonType is set only for type 9.
					if (!string.IsNullOrEmpty(Request.QueryString["type"]) && Convert.ToInt32(Request.QueryString["type"]) == 9) {
						ao.AddonType = 9;
					}

					try {
						// sm becomes the original name up to its last dot; 'a.b.pdf' gives 'a.b'.
						sm = Addon1.FileName.Remove(Addon1.FileName.LastIndexOf("."), Addon1.FileName.Length - Addon1.FileName.LastIndexOf("."));
					} catch (Exception ex) {
						ex.ToString();
					}

					// On success, the new id is appended to the parent's id input with commas: ''
					// becomes '12' and '12' becomes '12,13'. When nm is set, the name input gets
					// 'name,' with a trailing comma.
					if (ao.AddNewAddon(out addonid)) {
						if (nm != null && nm != String.Empty) {
							script = "parent.aspnetForm['" + nm + "'].value=parent.aspnetForm['" + nm + "'].value+'" + HttpUtility.JavaScriptStringEncode(sm) + ",';  ";
						}
						script +="if(parent.aspnetForm['" + id + "'].value==''){parent.aspnetForm['" + id + "'].value='" + addonid + "';}else{parent.aspnetForm['" + id + "'].value=parent.aspnetForm['" + id + "'].value+',"+addonid+"';}";
						script += "alert('附件上传成功!'); ";

					} else {
						script += "alert('附件上传失败!'); ";
					}
				} else {
					script += "alert('不正确的上传文件!');";
				}
			}
			// The result script uses its own key so it does not collide with the Clean block.
			this.RunJs(script, "AlertScript");
		}

	}
}
