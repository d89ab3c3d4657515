// Stand-in for AjaxControlToolkit's TabContainer and TabPanel (the toolkit is not served by NuGet):
// panels shown one at a time, chosen by their headers on the client; ActiveTabIndex picks the first one shown.
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(false)]
    public class TabPanel : WebControl
    {
        public string HeaderText { get; set; }

        public TabPanel() : base(HtmlTextWriterTag.Div)
        {
        }
    }

    [ParseChildren(false)]
    public class TabContainer : WebControl
    {
        public int ActiveTabIndex { get; set; }

        public List<TabPanel> Tabs
        {
            get
            {
                List<TabPanel> tabs = new List<TabPanel>();
                foreach (Control c in Controls)
                    if (c is TabPanel) tabs.Add((TabPanel)c);
                return tabs;
            }
        }

        public TabContainer() : base(HtmlTextWriterTag.Div)
        {
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int index = 0;
            writer.Write("<div class=\"tabs\">");
            foreach (Control c in Controls)
            {
                TabPanel tab = c as TabPanel;
                if (tab == null || !tab.Visible) continue;
                writer.Write("<a href=\"#\" onclick=\"var p=this.parentNode.parentNode.querySelectorAll('.tabpanel');"
                    + "for(var i=0;i<p.length;i++)p[i].style.display=(p[i].id=='{0}'?'':'none');return false;\">{1}</a> ",
                    tab.ClientID, tab.HeaderText);
            }
            writer.Write("</div>");
            foreach (Control c in Controls)
            {
                TabPanel tab = c as TabPanel;
                if (tab != null)
                {
                    tab.CssClass = "tabpanel";
                    // Header clicks only switch panels in the browser and are never posted back,
                    // so a postback shows the ActiveTabIndex panel again, unlike the toolkit,
                    // which keeps the tab chosen.
                    if (index++ != ActiveTabIndex) tab.Style["display"] = "none";
                }
                c.RenderControl(writer);
            }
        }
    }
}
