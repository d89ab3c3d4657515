/*
 * Adds or edits one personal record in oaInformation through a FormView bound to SqlDataSource1.
 * On first load, an "id" query value opens edit mode. A "theuid" value either redirects to the
 * user's existing record or opens the insert form with the user's name. With neither value, the
 * page shows an alert and goes back. Before the insert, the inserting handler copies the uploaded
 * photo bytes, dropdown choices, time and user data into the insert. Before an update, the
 * updating handler keeps the stored photo when no file is chosen, and the updated handler then
 * sends the browser to View.aspx.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Data;


namespace ZenviVia.Web.SubModule.Info
{
    public class New : System.Web.UI.Page
    {
        protected UserAllow UserAllow1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected FormView FormViewInformation;
        protected SqlDataSource SqlDataSource1;

        DataAccess access = new DataAccess();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // This is checked before theuid, so a request that carries both values opens edit
                // mode.
                if (Request.QueryString["id"] != null && Request.QueryString["id"] != string.Empty)
                {
                    Title = "修改个人档案";
                    // The Time hidden field of the form gets the current server time as text.
                    FormViewInformation.DefaultMode = FormViewMode.Edit;
                    ((HiddenField)FormViewInformation.FindControl("Time")).Value = System.DateTime.Now.ToString();
                }
                else if (Request.QueryString["theuid"] != null && Request.QueryString["theuid"] != string.Empty)
                {
                    // Convert.ToInt32 throws a FormatException on a non-numeric theuid before any
                    // query runs, so only an integer reaches the SQL.
                    string sql = "SELECT InfoID FROM oaInformation where userid = " + Convert.ToInt32(Request.QueryString["theuid"]);
                    DataSet myDataSet = access.getDataSet(sql, "oaInformation");
                    if (myDataSet.Tables[0].Rows.Count > 0)
                    {
                        // An existing record turns adding into editing. For example, theuid=5 with
                        // record 12 goes to New.aspx?id=12. Response.Redirect ends the request
                        // here, so the code below runs only when the user has no record.
                        Response.Redirect("New.aspx?id=" + myDataSet.Tables[0].Rows[0][0] + "");
                    }
                    // The data set is cleared so that the same variable can hold the name lookup
                    // next.
                    myDataSet.Reset();

                     string userinfo = "SELECT TrueName FROM oaUsers where userid = " + Convert.ToInt32(Request.QueryString["theuid"]);
                     myDataSet = access.getDataSet(userinfo, "oaUsers");
                     ((Label)FormViewInformation.FindControl("username")).Text = myDataSet.Tables[0].Rows[0][0].ToString();
                     Title = "增加" + myDataSet.Tables[0].Rows[0][0] + "的个人档案";
                }
                else
                {
                    // Response.End stops the page after the alert script, so nothing else renders
                    // for a request without id or theuid.
                    Response.Write("<script langauge=javascript>alert('参数错误!');history.go(-1);</script>");
                    Response.End();
                }
            }
        }

        /// <summary>
        /// Runs before SqlDataSource1 inserts, filling e.Values and the insert parameter defaults
        /// that the insert command then uses.
        /// </summary>
        protected void FormViewInformation_OnItemInserting(object sender, FormViewInsertEventArgs e)
        {
            // The raw query string goes to the userid parameter, while the name lookup below
            // converts the same value to an integer.
            string uid = Request.QueryString["theuid"];

            string sql = "SELECT TrueName FROM oaUsers where userid = " + Convert.ToInt32(Request.QueryString["theuid"]);
            // Only Rows[0][0], the user's TrueName, is read from this result, even though the
            // table is named oaInformation.
            DataSet ds = access.getDataSet(sql, "oaInformation");
            //获得上传控件
            FileUpload fu = (FileUpload)FormViewInformation.FindControl("FileUpload1");
            //获得上传的文件
            Stream stream = fu.PostedFile.InputStream;
            //初始化byte长度
            int bytelen = fu.PostedFile.ContentLength;
            byte[] pCont = new byte[bytelen];
            //读取文件，
            stream.Read(pCont, 0, bytelen);
            // The photo bytes go into the insert values under imgdata.
            e.Values["imgdata"] = pCont;
            stream.Close();

            DropDownList Sex = (DropDownList)FormViewInformation.FindControl("Sex");

            DropDownList hunyin = (DropDownList)FormViewInformation.FindControl("hunyin");

            DropDownList Dept = (DropDownList)FormViewInformation.FindControl("DdlDept");
            // A value of "0" or an empty value means no department was chosen. Response.End aborts
            // the request, so none of the parameters below are set and the insert does not go
            // ahead.
            if (Dept.SelectedValue == "0" || Dept.SelectedValue =="")
            {
                Response.Write("<script type='text/javascript'>alert('请选择部门');window.history.go(-1);</script>");
                Response.End();
            }
  

            SqlDataSource1.InsertParameters["Sex"].DefaultValue = Sex.SelectedValue;
            // Bumen stores the department's display text, not its value.
            SqlDataSource1.InsertParameters["Bumen"].DefaultValue = Dept.SelectedItem.Text;
            SqlDataSource1.InsertParameters["hunyin"].DefaultValue = hunyin.SelectedValue;
            SqlDataSource1.InsertParameters["addtime"].DefaultValue = System.DateTime.Now.ToString();
            SqlDataSource1.InsertParameters["userid"].DefaultValue = uid;
            // The name comes from the user lookup above, not from any form field.
            SqlDataSource1.InsertParameters["Name"].DefaultValue = ds.Tables[0].Rows[0][0].ToString();//姓名默认通过userid在数据表中获得

            // This script is written to the response during inserting, so the browser moves to
            // List.aspx once the page arrives.
            Response.Write("<script type='text/javascript'>window.location.href='List.aspx';</script>");

        }
        /// <summary>
        /// Runs before SqlDataSource1 updates and decides whether the photo column is written.
        /// </summary>
        protected void FormViewInformation_OnItemUpdating(object sender, FormViewUpdateEventArgs e)
        {
            //获得上传控件
            FileUpload fu = (FileUpload)FormViewInformation.FindControl("FileUpload1");
            //获得上传的文件
            Stream stream = fu.PostedFile.InputStream;

            // With a file chosen, its bytes replace imgdata in the new values. Otherwise the
            // update command is swapped for one that leaves the stored photo alone.
            if (fu.FileName != string.Empty)
            {
                //初始化byte长度
                int bytelen = fu.PostedFile.ContentLength;
                byte[] pCont = new byte[bytelen];
                //读取文件，
                stream.Read(pCont, 0, bytelen);
                e.NewValues["imgdata"] = pCont;
                stream.Close();
            }
            else
            {
        
                // This statement sets no imgdata, userid, Name or addtime, so those columns keep
                // their stored values.
                SqlDataSource1.UpdateCommand = "UPDATE [oaInformation] SET [ItemNo] = @ItemNo, [OldName] = @OldName, [Sex] = @Sex, [Minzu] = @Minzu, [Bumen] = @Bumen, [zhiwu] = @zhiwu, [Zhicheng] = @Zhicheng, [Birthday] = @Birthday, [zzmm] = @zzmm, [jkzk] = @jkzk, [jiguan] = @jiguan, [weight] = @weight, [idno] = @idno, [height] = @height, [hunyin] = @hunyin, [byyx] = @byyx, [chengfen] = @chengfen, [zhuanye] = @zhuanye, [gongling] = @gongling, [xueli] = @xueli, [wyyz] = @wyyz, [wysp] = @wysp, [pth] = @pth, [yueyu] = @yueyu, [jsj] = @jsj, [hukou] = @hukou, [address] = @address, [dangan] = @dangan, [love] = @love, [award] = @award, [experience] = @experience, [family] = @family, [contact] = @contact, [contact2] = @contact2, [remarks] = @remarks, [updatetime] = @updatetime WHERE [InfoID] = @InfoID";
            }
        }

        protected void FormViewInformation_OnItemUpdated(object sender, FormViewUpdatedEventArgs e)
        {
            // A missing id gives 0, because Convert.ToInt32 of a null string returns 0.
            int id = Convert.ToInt32(Request.QueryString["id"]);

            // After the update, the browser goes to the view page of the same record.
            Response.Write("<script type='text/javascript'>window.location.href='View.aspx?id=" + id + "';</script>");
        }
    }
}
