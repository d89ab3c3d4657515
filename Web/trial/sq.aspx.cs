/*
 * Takes a trial application form, copies each field into a Try object and saves it with AddNewTry.
 * The save counts as a success only when AddNewTry returns true and gives back an id above zero;
 * any exception counts as a failure.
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


namespace ZenviVia.Web.trial
{
    public partial class sq : System.Web.UI.Page
    {
        
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            int  TryID=0;
            Try try1 = new Try();
            try1.CompanyAttribute = company.Value;
            try1.NameAttribute = name.Value;
            try1.StationAttribute = station.Value;
            try1.EmailAttribute = email.Value;
            try1.PhoneAttribute  = phone.Value;
            try1.WebAttribute = web.Value;
            try1.GsattAttribute=gsatt.Value;
            try1.GsgmAttribute=gsgm.Value;
            try1.YearAttribute=year.Value;
            try1.XmysAttribute=xmys.Value;
            try1.ProvinceAttribute=province.Value;
            try1.AddressAttribute=address.Value;
            try1.SummaryAttribute=summary.Value;
            try1.VisitfromAttribute=visitfrom.Value;
            try1.NoteAttribute=note.Value;

            bool IsSuccess = true;
            try
            {
                // If the call throws before setting it, TryID keeps its starting 0, so the id
                // check fails as well.
                IsSuccess = try1.AddNewTry(out TryID);
            }
            catch (Exception)
            {
                IsSuccess = false;
            }
            if (IsSuccess&&TryID>0)
            {
                // On success the alert is followed by a reload of sq.aspx, which shows an empty
                // form.
                Response.Write("<script type='text/javascript'>alert('体验申请提交成功，请等候审核！');window.location.href='sq.aspx';</script>");
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('体验申请提交失败');</script>");
                // Response.End stops the request right after the alert script, so the rest of the
                // page is not rendered.
                Response.End();
            }
        }
    }
}
