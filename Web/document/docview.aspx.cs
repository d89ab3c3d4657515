/*
 * Shows one step of a circulated document to its receiver or sender, with the document text,
 * quoted earlier comments and the comment history, and lets the viewer reply or forward it.
 * Page_Load runs on every request, postbacks included. It checks access, copies the step's fields
 * into ViewState-backed properties, fills the labels, adds the forward and reply buttons to
 * PlaceHolder1 and binds both grids. The click handlers then read those properties to add
 * comments, set the step's status or create new steps for each recipient, optionally sending
 * text-message alerts.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections;
using System.Web.UI.WebControls;
using ZenviVia.Role;
using ZenviVia.Documents;
using System.Data;
using ZenviVia.Alerts;
using ZenviVia.Model;


namespace ZenviVia.Web.document
{
    public class view_doc : BasePage
    {
        //根据公文id取得相关信息
        Document doc = new Document();
        Comment cmt = new Comment();

        protected HtmlForm aspnetform;
        protected ScriptManager ScriptManager1;
        protected Label lblSubject;
        protected Label lblSenderInfo;
        protected Label lblRevertInfo;
        protected Label lblContent;
        protected GridView GridView2;
        protected GridView GridView1;
        protected DropDownList DdlCompy;
        protected HtmlInputButton Button4;
        protected DropDownList DdlDept;
        protected HtmlInputButton Button3;
        protected DropDownList DropDownList3;
        protected HtmlInputButton Button5;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown1;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown2;
        protected AjaxControlToolkit.CascadingDropDown CascadingDropDown3;
        protected HtmlInputButton Button1;
        protected HtmlInputButton Button2;
        protected HtmlInputHidden ToIDS;
        protected HtmlInputText ToIDSValue;
        protected TextBox txtContent;
        protected CheckBox chkIsSMS;
        protected PlaceHolder PlaceHolder1;

        /// <summary>
        /// Each property keeps its value in ViewState so click handlers can read it on postback.
        /// Convert turns a missing entry into 0 for the numbers and DateTime.MinValue for
        /// currbegintime; the string properties read as null.
        /// </summary>
        private int currid { get { return Convert.ToInt32(ViewState["currid"]); } set { ViewState["currid"] = value; } }
        private int currdocumentid { get { return Convert.ToInt32(ViewState["currdocumentid"]); } set { ViewState["currdocumentid"] = value; } }
        private int curruserid { get { return Convert.ToInt32(ViewState["curruserid"]); } set { ViewState["curruserid"] = value; } }
        private int currsenderid { get { return Convert.ToInt32(ViewState["currsenderid"]); } set { ViewState["currsenderid"] = value; } }
        private int currrevertclass { get { return Convert.ToInt32(ViewState["currrevertclass"]); } set { ViewState["currrevertclass"] = value; } }
        private int currdepttype { get { return Convert.ToInt32(ViewState["currdepttype"]); } set { ViewState["currdepttype"] = value; } }
        private int currconversationid { get { return Convert.ToInt32(ViewState["currconversationid"]); } set { ViewState["currconversationid"] = value; } }
        private string curroriginalstepcmtids { get { return (string)ViewState["curroriginalstepcmtids"]; } set { ViewState["curroriginalstepcmtids"] = value; } }
        private DateTime currbegintime { get { return Convert.ToDateTime(ViewState["currbegintime"]); } set { ViewState["currbegintime"] = value; } }

        /// <summary>
        /// ID of the step most recently created by btnRevert_Click. The per-member steps of a group
        /// forward are linked to it.
        /// </summary>
        private int nextid { get { return Convert.ToInt32(ViewState["nextid"]); } set { ViewState["nextid"] = value; } }

        /// <summary>
        /// Start of the forwarding chain. Page_Load falls back to this step and its user when the
        /// step records none, so forwarded copies keep pointing at the first step.
        /// </summary>
        private int originuserid { get { return Convert.ToInt32(ViewState["originuserid"]); } set { ViewState["originuserid"] = value; } }
        private int originstepid { get { return Convert.ToInt32(ViewState["originstepid"]); } set { ViewState["originstepid"] = value; } }
        private string documentsubject { get { return (string)ViewState["documentsubject"]; } set { ViewState["documentsubject"] = value; } }
        private string commentcontent { get { return (string)ViewState["commentcontent"]; } set { ViewState["commentcontent"] = value; } }

        private int currdeptid { get { return Convert.ToInt32(ViewState["currdeptid"]); } set { ViewState["currdeptid"] = value; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            string scriptUrl = "../Images/ajaxrequest.js";
            string script = "var ajax=new AJAXRequest;";
            // Needs a session userid, otherwise ToString throws. The client script shows or hides
            // the element trl depending on whether ajax.aspx answers True.
            script += "ajax.get('ajax.aspx?uid="+Session["userid"].ToString().Trim()+"',function(obj){if(obj.responseText=='True')trl.style.display='none';else trl.style.display='block';});"; //屏蔽某人转发之后浮动框显示的功能
            if (!String.IsNullOrEmpty(Request.QueryString["id"]))
            {
                currid = Convert.ToInt32(Request.QueryString["id"]);
                // todeptid is optional; Convert.ToInt32 of a missing value gives 0, which then
                // reaches the department-filtered comment query below.
                currdeptid = Convert.ToInt32(Request.QueryString["todeptid"]);

                using(ZenviVia.Documents.Permit permit=new ZenviVia.Documents.Permit())
                {
                   permit.GetSentPermit(currid,Convert.ToInt32(Session["userid"]));
                    if (!permit.HavePermit && ZenviVia.Role.Users.GetUserNameByUserID(Convert.ToInt32(Session["userid"])) != "administrator")
                    {
                        Response.Write("您没有查看此公文的权限!");
                        Response.End();
                    }
                }
                

                if (Comment.GetProposalCount(currid) == 0)
                {
                    script += "document.getElementById('proposal').style.display='none';";
                }

                this.Page.ClientScript.RegisterClientScriptInclude("myKey", scriptUrl);
                RunJsPageEnd("Startup", script);

                DocumentStep ds=new DocumentStep();
                //取得相关信息
                
                if(ds.GetDocumentStep(currid))
                {
                    currdocumentid=ds.DocumentID;
                    curruserid=ds.UserID;
                    currbegintime=Convert.ToDateTime(ds.BeginTime);
                    currsenderid=ds.SenderID;

                    // Unlike the permit check above, this check has no exception for the
                    // administrator name: only the step's receiver or its sender may continue, and
                    // Response.End stops the page otherwise.
                    if (Convert.ToInt32(Session["userid"]) != curruserid && Convert.ToInt32(Session["userid"]) != currsenderid)
                    {
                        Response.Write("您没有查看此公文的权限!");
                        Response.End();
                    }
                    

                    currdepttype = ds.DeptType;
                    currrevertclass = ds.RevertClass;

                    if (ds.OriginalStepID == 0) { originstepid = currid; }
                    else { originstepid = ds.OriginalStepID; }
                    if (ds.OriginalUserID == 0) { originuserid = curruserid; }
                    else { originuserid = ds.OriginalUserID; }

                    curroriginalstepcmtids = ds.OriginalStepCmtIDS;

                    currconversationid = ds.ConversationID;
                }

                //消息整合
                if(doc.GetDocument(currid))
                {
                    documentsubject = doc.SubjectAttribute;
                    lblSubject.Text = Server.HtmlEncode(doc.SubjectAttribute) + "&nbsp;";
                    lblContent.Text = doc.ContentAttribute + "&nbsp;";
                    // Comments whose IDs the step lists as original are quoted under the content
                    // between separator lines. CommentType 0 is labelled as a reply and any other
                    // type as a forward.
                    if (!String.IsNullOrEmpty(curroriginalstepcmtids))
                    {
                        lblContent.Text += "<br />----------------------------------------------------------------------<br />";
                        System.Data.DataTable dt = Comment.GetCurrentComment(Tools.GetDistValues(curroriginalstepcmtids));
                        foreach (System.Data.DataRow dr in dt.Rows)
                        {
                            if (dr["CommentType"].ToString() == "0")
                                lblContent.Text += "[回复人：" + Server.HtmlEncode(dr["UserName"].ToString()) + "] [回复时间：" + dr["AddDate"] + "]<br />" + Server.HtmlEncode(dr["CommentContent"].ToString()) + "<br /><br />";
                            else
                                lblContent.Text += "[转发人：" + Server.HtmlEncode(dr["UserName"].ToString()) + "] [转发时间：" + dr["AddDate"] + "]<br />" + Server.HtmlEncode(dr["CommentContent"].ToString()) + "<br /><br />";
                        }
                        lblContent.Text += "----------------------------------------------------------------------";
                    }
                    lblSenderInfo.Text = "【发送者：" + Users.GetUserNameByUserID(currsenderid) + "】 &nbsp;&nbsp;【发送者部门：" + Department.GetDeptNameByUserID(currsenderid) + "】&nbsp;&nbsp;【发送日期：" + currbegintime + "】&nbsp;&nbsp;" + Addon.GetAddonDownloadIcon(currdocumentid, 0);

                    // The writer, department and time of the document itself are shown only for
                    // steps whose revert class is not 0.
                    if (currrevertclass != 0)
                    { lblRevertInfo.Text = "[撰写人：" + Users.GetUserNameByUserID(doc.FromIDAttribute) + "][撰写部门：" + Department.GetDeptNameByUserID(doc.FromIDAttribute) + "][时间：" + doc.SendTimeAttribute + "]"; }

                    //加入转发按钮
                    Button btnR = new Button();
                    // The buttons are created on every load, postbacks included, because ASP.NET
                    // raises a dynamic control's Click only if a control with the same ID exists
                    // again when the postback is processed. They exist only when an id was given
                    // and the document was found.
                    btnR.Click += new EventHandler(btnRevert_Click);
                    btnR.ID = "btnRevert";
                    btnR.Attributes.Add("onclick", "javascript:return chkform();");
                    btnR.Text = "转发";
                    PlaceHolder1.Controls.Add(btnR);

                    //加入间隔
                    Label lbl = new Label();
                    lbl.ID = "blankComment";
                    lbl.Text = "&nbsp;&nbsp;&nbsp;&nbsp;";
                    PlaceHolder1.Controls.Add(lbl);

                    //加入再次回复按钮
                    Button btnComment = new Button();
                    btnComment.Click += new EventHandler(btnComment_Click);
                    btnComment.ID = "btnComment";
                    btnComment.Text = "再次回复";
                    btnComment.Attributes.Add("onclick", "javascript:return chkcomment();");
                    PlaceHolder1.Controls.Add(btnComment);
                }
                    
                else
                {
                    // A document that cannot be loaded gets an alert, and the client script closes
                    // the window, but the page still goes on to bind the grids.
                    Response.Write("<script type='text/javascript'>alert('参数错误！');window.close();</script>");
                }
            }

            // Runs even without an id, using whatever ViewState holds. When
            // GetIfDeptDocumentStepID returns anything but -1, the comments are filtered by
            // currdeptid; otherwise those of this step are shown.
            if( DocumentStep.GetIfDeptDocumentStepID(currdocumentid,currconversationid) != -1 )      //综合办内部公文转发处理
            {
                GridView1.DataSource = Comment.GetComments(currid, currdocumentid ,currdeptid); 
            }
            else
            {
                GridView1.DataSource = Comment.GetComments(currid);
            }


            GridView1.DataBind();

            // Proposals are bound only when there are any, matching the script that hides the
            // proposal block when the count is 0.
            if (Comment.GetProposalCount(currid) != 0)
            {
                GridView2.DataSource = Comment.GetReverterProposal(currid);
                GridView2.DataBind();
            }
       }

        protected void btnComment_Click(object sender, EventArgs e)
        {
            bool bl;
            DateTime currdate = System.DateTime.Now;

            // An empty reply is stored with a fixed default text instead.
            if(!String.IsNullOrEmpty(txtContent.Text.Trim()))
               commentcontent= txtContent.Text.Trim();
            else
                commentcontent="我知道了";

            bl = cmt.AddNewComment("RE:"+documentsubject, commentcontent,currdate,currdate,Convert.ToInt32(Session["userid"]),currid,0,0,0,0,curruserid);
            // bl is overwritten here, so the message shown depends only on whether setting the
            // step's status to 1 succeeded, not on the comment insert.
            bl = DocumentStep.UpdateDocumentStepStatus(currid, 1);
            if (bl)
            { Response.Write("<script type='text/javascript'>window.close();</script>"); }
            else
            { Response.Write("<script type='text/javascript'>alert('回复添加失败');window.close();</script>"); }
        }

        /// <summary>
        /// Sets the step's status to 1 without adding a comment; only a successful update closes
        /// the window.
        /// </summary>
        protected void btnKnowed_Click(object sender, EventArgs e)
        {
            if (DocumentStep.UpdateDocumentStepStatus(currid, 1))
            { Response.Write("<script type='text/javascript'>window.close();</script>"); }
            else
            { Response.Write("<script type='text/javascript'>alert('操作失败');</script>"); }
        }

        /// <summary>
        /// Forwards the document to each target in ToIDS, a comma list passed through
        /// GetDistValues. "depN" targets department N, "comN" company N, and anything else is read
        /// as a user ID. Every new step gets currrevertclass + 1, so forwarding a class 1 step
        /// creates class 2 steps. Header and individual steps also carry the origin step and user.
        /// </summary>
        protected void btnRevert_Click(object sender, EventArgs e)
        {
            bool bl=true;
            DateTime currdate = System.DateTime.Now;
            DocumentStep ds = new DocumentStep(); 
            int smscount = 0;
            if (chkIsSMS.Checked)
            { smscount = 1; }

            // ht collects recipient user IDs across all targets, skipping members already reached
            // through another department or company. It is later passed to GetTelNumber for the
            // text messages.
            Hashtable ht = new Hashtable();

            string[] userarr = new Regex(",").Split(Tools.GetDistValues(ToIDS.Value));
            for (int i = 0; i < userarr.Length; i++)
            {
                if (new Regex(@"^dep(.)*").IsMatch(userarr[i]))   //发送给部门
                {
                    string[] revertuserarr = Tools.GetDistValues(new Department().GetUserIDsByDeptID(int.Parse(userarr[i].Replace("dep", "")))).Split(',');        //根据部门列表取得相关员工列表
                    // A group forward creates a header step recorded against the forwarding user
                    // that stores the member list, and makes it its own conversation. It attaches
                    // the forward comment to that header, then adds one step per new member,
                    // linked to the header through nextid.
                    nextid = ds.AddNewStep(currdocumentid, currid.ToString(), "", curruserid.ToString(), "", Convert.ToInt32(Session["userid"]), 0, 0, currdate, currdate, 0, 1, 1, 0, smscount, int.Parse(userarr[i].Replace("dep", "")), 2, originstepid, originuserid, Convert.ToInt32(Session["userid"]), Tools.GetDistValues(new Department().GetUserIDsByDeptID(int.Parse(userarr[i].Replace("dep", "")))), currrevertclass + 1, "", 0);
                    DocumentStep.UpdateDocumentStepConversationID(nextid, nextid);
                    bl=cmt.AddNewComment("&nbsp;",txtContent.Text.Trim(), currdate, currdate, Convert.ToInt32(Session["userid"]),nextid, 1, 0, 0, 0, Convert.ToInt32(Session["userid"]));
                    foreach (string ruid in revertuserarr)
                    {
                        if (!ht.Contains(ruid) && !String.IsNullOrEmpty(ruid))
                        {
                            ht.Add(ruid, "1");

                            ds.AddNewStep(currdocumentid, "", "", "", "", Convert.ToInt32(ruid), 0, 0, currdate, currdate, 0, 1, 0, 0, smscount, int.Parse(userarr[i].Replace("dep", "")), 0, 0, 0, Convert.ToInt32(Session["userid"]),ruid , currrevertclass + 1, "", nextid);
                        }
                    }

                }

                else if (new Regex(@"^com(.)*").IsMatch(userarr[i]))   //发送给公司
                {
                    string[] revertuserarr = Tools.GetDistValues(new Company().GetUserIDsByCompanyID(int.Parse(userarr[i].Replace("com", "")))).Split(',');        //根据部门列表取得相关员工列表
                    // Same as the department branch, with company N and the value 1 where
                    // departments pass 2.
                    nextid = ds.AddNewStep(currdocumentid, currid.ToString(), "", curruserid.ToString(), "", Convert.ToInt32(Session["userid"]), 0, 0, currdate, currdate, 0, 1, 1, 0, smscount, int.Parse(userarr[i].Replace("com", "")), 1, originstepid, originuserid, Convert.ToInt32(Session["userid"]), Tools.GetDistValues(new Company().GetUserIDsByCompanyID(int.Parse(userarr[i].Replace("com", "")))), currrevertclass + 1, "", 0);
                    DocumentStep.UpdateDocumentStepConversationID(nextid, nextid);
                    bl = cmt.AddNewComment("&nbsp;",txtContent.Text.Trim(), currdate, currdate, Convert.ToInt32(Session["userid"]), nextid, 1, 0, 0, 0, Convert.ToInt32(Session["userid"]));
                    foreach (string ruid in revertuserarr)
                    {
                        if (!ht.Contains(ruid) && !String.IsNullOrEmpty(ruid))
                        {
                            ht.Add(ruid, "1");
                            ds.AddNewStep(currdocumentid, "", "", "", "", Convert.ToInt32(ruid), 0, 0, currdate, currdate, 0, 1, 0, 0, smscount, int.Parse(userarr[i].Replace("com", "")), 0, 0, 0, Convert.ToInt32(Session["userid"]), ruid, currrevertclass + 1, "", nextid);
                        }
                    }

                }

                else                                                   //发送给个人
                {
                    // Hashtable.Add throws ArgumentException when this user was already collected
                    // from a selected department or company.
                    ht.Add(userarr[i], "0");

                    // The individual step goes straight to the user, with element 2 of UserGetInfo
                    // passed as its department. It gets no per-member steps and no conversation ID
                    // update.
                    nextid = ds.AddNewStep(currdocumentid, currid.ToString(), "", curruserid.ToString(), "", Convert.ToInt32(userarr[i]), 0, 0, currdate, currdate, 0, 0, 0, 0, smscount, Convert.ToInt32(Users.UserGetInfo(userarr[i])[2]), 0, originstepid, originuserid, Convert.ToInt32(Session["userid"]), userarr[i], currrevertclass + 1, "", 0);
                    bl = cmt.AddNewComment("&nbsp;",txtContent.Text.Trim(), currdate, currdate, Convert.ToInt32(Session["userid"]), nextid, 1, 0, 0, 0, Convert.ToInt32(Session["userid"]));

                }
            }
            if (chkIsSMS.Checked)
            {
                // Numbers come from every collected user, and only 11-character entries are sent.
                // A failed send sets bl to false, so the failure alert appears although the steps
                // were already created.
                string[] Numbers = new Regex(",").Split(Users.GetTelNumber(ht));
                foreach (string Mobile in Numbers)
                {
                    if (Mobile.Length == 11 && !String.IsNullOrEmpty(Mobile))
                    {
                        if (Role.SMS1.Send(Mobile, "示例集团办公自动化提醒您：您收到来自 " + ZenviVia.Role.Users.UserGetTrueName(Session["userid"].ToString()) + " 的一条新公文，请及时登录办公自动化系统查看并回复！此短信请勿回复"))
                        { Role.SMS1.Disconnection(); }
                        else
                        { bl = false; }
                    }
                }
            }
            // bl holds the result of the last comment insert, cleared by any failed message.
            // Either way the opener is sent to sent_docs.aspx and the window closes.
            if (bl)
            { Response.Write("<script type='text/javascript'>alert('公文转发成功');window.opener.location.href='sent_docs.aspx';window.close();</script>"); }
            else
            { Response.Write("<script type='text/javascript'>alert('公文转发失败');window.opener.location.href='sent_docs.aspx';window.close();</script>"); }
        }
    }
}
