// Stand-in for Wuqi.Webdiyer's AspNetPager (AspNetPager.dll, not served by NuGet): page links that post back,
// with the members the OA pages use (RecordCount, PageSize, CurrentPageIndex, PageChanged).
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        public int RecordCount
        {
            get { return ViewState["RecordCount"] == null ? 0 : (int)ViewState["RecordCount"]; }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }

        public int CurrentPageIndex
        {
            // as the real control: never past the last page of the current RecordCount
            get { return Math.Min(ViewState["CurrentPageIndex"] == null ? 1 : (int)ViewState["CurrentPageIndex"], PageCount); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            CurrentPageIndex = Math.Min(Math.Max(1, int.Parse(eventArgument)), PageCount);
            if (PageChanged != null) PageChanged(this, EventArgs.Empty);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("共{0}条 第{1}/{2}页 ", RecordCount, CurrentPageIndex, PageCount);
            for (int i = 1; i <= PageCount; i++)
            {
                if (i == CurrentPageIndex) writer.Write("<b>{0}</b> ", i);
                else writer.Write("<a href=\"{0}\">{1}</a> ", Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()), i);
            }
        }
    }
}
