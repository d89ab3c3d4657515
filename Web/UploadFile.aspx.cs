/*
 * Saves one posted file directly into ~/Upload/ under its original name when its extension is on
 * the whitelist, and reports the outcome in Label1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Data;
using System.IO ;

namespace ZenviVia.Web
{
    public class UploadFile : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected FileUpload FileUpload1;
        protected Button Button1;
        protected Label Label1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            bool flag = false;
            string upFileLoad = Server.MapPath("~/Upload/");
            // With no file, flag stays false, so an empty post shows the unsupported-type message.
            if (FileUpload1.HasFile)
            {
                string fileext = Path.GetExtension(FileUpload1.FileName).ToLower();
                string[] keysExt = { ".gif", ".png", ".jpeg", ".jpg", ".zip", ".doc", ".rar", ".xls", ".wps", ".docx", ".ppt", ".pps", ".txt", ".swf", ".bmp", ".xlsx", ".pdf" };
                for (int i = 0; i < keysExt.Length; i++)
                {
                    if (fileext == keysExt[i]) { flag = true; }
                }

            }
            // The extension check ignores case because it is lower-cased first.
            if (flag)
            {
                try
                {
                    FileUpload1.PostedFile.SaveAs(upFileLoad + FileUpload1.FileName);
                    Label1.Text = "上传完成";
                }
                catch (Exception em)
                {
                    Label1.Text = "上传失败";
                    // The exception message replaces the earlier text, so only the message is
                    // shown.
                    Label1.Text = em.Message;
                }
            }

            else { Label1.Text = "系统不接受此类型文件"; }

        }

    }
}
