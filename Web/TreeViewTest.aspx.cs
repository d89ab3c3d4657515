/*
 * Builds two blocks of collapsible HTML menu markup as strings and caches each in session state,
 * so the database is queried only while a cache entry is missing or flagged for rebuild.
 * Out_Slt_Person nests companies, their unlocked departments and each department's users into a
 * picker whose user links hand back an ID and a name through window.returnValue. outMenu turns the
 * permits listed in Session["PermitCode"] into a module menu of links, followed by a script that
 * expands the sections flagged open. Both emit anchors calling a client-side showMenu with an
 * index, a class prefix and the clicked anchor.
 */
using System;
using ZenviVia.Data;
using System.Text;
using System.Data;

using System.Web;

namespace ZenviVia.Web
{
    public partial class TreeViewTest : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        public string Out_Slt_Person()
        {
            DataAccess Data = new DataAccess();
            // _Html holds the finished output, while _temp collects one company's department
            // markup and is emptied after each company.
            StringBuilder _Html = new StringBuilder("\n");
            StringBuilder _temp = new StringBuilder("\n");
            int menuopen = 0;
            // The picker is built once per session; later calls return the cached string, so
            // changes to companies, departments or users do not appear until the session key is
            // cleared.
            if (Session["sltpermenu"] == null)
            {
                DataSet ds1 = Data.getDataSet("SELECT CompanyCode,CompanyName,Sor FROM oaptCompany");
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    DataRow dr1 = ds1.Tables[0].Rows[i];
                    // Companies with an empty name are skipped but i still advances, so content
                    // div numbers can have gaps; the h1 onclick and its div use the same i, which
                    // keeps them paired.
                    if (dr1["CompanyName"].ToString() != string.Empty)
                    {
                        _Html.AppendFormat("<h1  class=\"title\"><a id=menuopen{0} onclick=\"showMenu({1},'content',this);\"><span style=\" filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='/images/menu/menu3.png',sizingMethod='image');\"></span>{2}</a></h1>\n", menuopen, i, dr1["CompanyName"].ToString());
                        _Html.AppendFormat("<div  class=\"content\" id=\"content{0}\" style=\"display:none\">", i);
                        // Lists only departments of the current company with isLocked=0.
                        DataSet ds2 = Data.getDataSet("SELECT DepartmentCode,DepartmentName,ParentDepartment,CompanyCode,Sor"
                         + " FROM oaptDepartment "
                         + "WHERE isLocked=0 and  CompanyCode=" + dr1["CompanyCode"].ToString()
                         );
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            DataRow dr2 = ds2.Tables[0].Rows[j];
                            if (dr2["DepartmentName"].ToString() != string.Empty)
                            {
                                // Department ids combine both indexes: for company 2 and
                                // department 1 the div gets class "2subcontent" and id
                                // "2subcontent1", which showMenu(1,'2subcontent',this) toggles.
                                _temp.AppendFormat("<h2  class=\"subtitle\"><a id=menuopen1 onclick=\"showMenu({0},'{1}subcontent',this);\"><span style=\" filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='/images/menu/menu3.png',sizingMethod='image');\"></span>{2}</a></h2>\n", j, i, dr2["DepartmentName"].ToString());
                                _temp.AppendFormat("<div  class=\"{0}subcontent\" id=\"{1}subcontent{2}\" style=\"display:none\">\n", i, i, j);
                                // Users of the department, leaving out the account whose UserName
                                // is administrator.
                                DataSet ds3 = Data.getDataSet("SELECT UserID,TrueName FROM oaUsers WHERE DeptCode=" + dr2["DepartmentCode"].ToString() + " AND UserName!='administrator'");
                                // The ul wrapper is written only when the department has users,
                                // and the matching close below uses the same test.
                                if (ds3.Tables[0].Rows.Count > 0)
                                    _temp.AppendFormat("<ul>\n");
                                for (int k = 0; k < ds3.Tables[0].Rows.Count; k++)
                                {
                                    DataRow dr3 = ds3.Tables[0].Rows[k];
                                    if (dr3["TrueName"].ToString() != string.Empty)
                                    {
                                        // The name is JavaScript-string encoded and then
                                        // HTML-attribute encoded because it sits in a quoted
                                        // script inside an onclick attribute; the visible link
                                        // text needs only HTML encoding. A click hands a
                                        // two-element array of UserID and name to the opener
                                        // through window.returnValue and closes the dialog.
                                        _temp.AppendFormat(" <li><a i\"menuopen1\" onclick=\"var a=new Array('" + dr3["UserID"] + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr3["TrueName"].ToString())) + "');window.returnValue = a;window.close();return false;\">"
                                         + HttpUtility.HtmlEncode(dr3["TrueName"].ToString()) + "</a></li>\n");
                                    }
                                }
                                if (ds3.Tables[0].Rows.Count > 0)
                                    _temp.AppendFormat("</ul>\n");
                                _temp.AppendFormat("</div>\n");
                            }
                        }
                        // The company's department markup goes inside its content div before that
                        // div is closed.
                        _Html.AppendFormat(_temp.ToString());
                        _Html.AppendFormat("</div>\n");
                        // Clearing _temp keeps one company's departments out of the next company's
                        // block.
                        _temp.Remove(0, _temp.Length);
                    }
                }
                Session["sltpermenu"] = _Html.ToString();
                return Session["sltpermenu"].ToString();
            }
            else
                return Session["sltpermenu"].ToString();
        }
        /// <summary>
        /// Rebuilds the menu only when Session["ismenu"] is "1", then sets it to "2" so later calls
        /// return the cached Session["menu"]; when ismenu is not "1", Session["menu"] must already
        /// hold a string.
        /// </summary>
        public string outMenu()
        {
            DataAccess da = new DataAccess();
            DataSet _objDs = new DataSet();
            // ParentModule of the previous row; a change, together with a non-empty parent name,
            // starts a new parent section.
            string pkname = "";
            // ModuleName of the previous row; a change starts a new module block.
            string Category = "";
            // Decides whether a top-level module's links belong in the section already opened
            // under that name as a parent; it takes the first parent name seen and is then
            // replaced by each top-level module's own name.
            string Category2name = "";
            // Collects showMenu calls for modules flagged IsOpen; it is emitted in a script block
            // after the menu.
            string openScript = "";
            // _num1 is 1 while links go to _menu2 instead of _content; _num2 remembers that case
            // so the section's div can be closed when the section ends.
            int _num1 = 0;
            int _num2 = 0;
            // _i numbers top-level sections (content{_i}), _j numbers subsections across the whole
            // menu and is never reset, and _k numbers the anchors given a menuopen id.
            int _i = 0;
            int _j = 0;
            int _k = 0;
            // Holds an id attribute for the next heading only when its module is flagged open, and
            // is cleared right after that heading is written.
            string menuopen = "";
            // Rows come grouped by parent module, then module, then permit, each by Sor
            // descending; the LEFT JOIN leaves ParentName and pIco empty for modules without a
            // parent. The PermitCode session value is placed inside IN (...) as a list.
            string sqlstr = "SELECT p.ModuleCode, p.PermitCode, p.LinkUrl, p.PermitName, m.ModuleName, "
    + "      m.LinkUrl AS Ico, m.ParentModule,  mm.ModuleName AS ParentName , mm.LinkUrl AS pIco , m.IsOpen "
    + "FROM oaptPermit AS p INNER JOIN "
    + "      oaptModule AS m ON p.ModuleCode = m.ModuleCode LEFT OUTER JOIN "
    + "      oaptModule AS mm ON m.ParentModule = mm.ModuleCode where (p.PermitCode IN ("
    + Session["PermitCode"].ToString() + ")) AND (p.IsMenu = 1) ORDER BY mm.Sor DESC, m.Sor DESC, p.Sor DESC";

            if (Session["ismenu"] != null && Session["ismenu"].ToString() == "1")
            {
                // _menu3 holds the current section's h1 and opening div, _menu2 the links listed
                // directly under that section, _content its h2 subsections, and _menu every
                // finished section.
                StringBuilder _content = new StringBuilder("\n");
                StringBuilder _menu = new StringBuilder("\n");
                StringBuilder _menu2 = new StringBuilder("\n");
                StringBuilder _menu3 = new StringBuilder("\n");
                _objDs = da.getDataSet(sqlstr);
                for (int i = 0; i < _objDs.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = _objDs.Tables[0].Rows[i];
                    // A row whose parent differs from the previous row's and has a name opens a
                    // new section headed by the parent, using the parent's icon pIco.
                    if (pkname != dr["ParentModule"].ToString() && dr["ParentName"].ToString() != string.Empty)
                    {
                        if (dr["IsOpen"].ToString() == "1")
                        {
                            // Assignment replaces any earlier script, so only the latest open
                            // top-level section is kept, whereas subsection calls are appended.
                            openScript = "showMenu(" + _i + ",'content',document.getElementById('menuopen" + _k + "'));";
                            menuopen = "id=menuopen" + _k;
                            _k++;
                        }
                        _num1 = 0;
                        _num2 = 0;

                        _menu3.AppendFormat("<h1  class=\"title\"><a {3} onclick=\"showMenu({0},'content',this);\"><span style=\" filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='/images/menu/menu{2}.png',sizingMethod='image');\"></span>{1}</a></h1>\n", _i, dr["ParentName"].ToString(), dr["pIco"].ToString(), menuopen);
                        _menu3.AppendFormat("<div  class=\"content\" id=\"content{0}\" style=\"display:none\">\n", _i);
                        menuopen = "";

                    }
                    // Runs once at the start of each module block.
                    if (Category != dr["ModuleName"].ToString())
                    {
                        if (dr["ParentName"].ToString() == string.Empty)
                        {
                            if (dr["IsOpen"].ToString() == "1")
                            {
                                openScript = "showMenu(" + _i + ",'content',document.getElementById('menuopen" + _k + "'));";
                                menuopen = "id=menuopen" + _k;
                                _k++;
                            }
                            // A top-level module whose name equals Category2name adds its links to
                            // _menu2 inside the section already opened for it as a parent, instead
                            // of opening a new h1.
                            if (dr["ModuleName"].ToString() == Category2name)
                            {
                                _menu2.Append("<ul>\n");
                                _num1 = 1;
                                _num2 = 1;
                            }
                            else
                            {
                                _num1 = 0;
                                _num2 = 0;
                                _menu3.AppendFormat("<h1  class=\"title\"><a {3} onclick=\"showMenu({0},'content',this);\"><span style=\" filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='/images/menu/menu{2}.png',sizingMethod='image');\"></span>{1}</a></h1>\n", _i, dr["ModuleName"].ToString(), dr["Ico"].ToString(), menuopen);
                                _menu3.AppendFormat("<div  class=\"content\" id=\"content{0}\" style=\"display:none\">\n <ul>\n", _i);
                                menuopen = "";
                            }
                        }
                        else
                        {
                            _num1 = 0;
                            if (dr["IsOpen"].ToString() == "1")
                            {
                                openScript = openScript + "showMenu(" + _j + ",'" + _i + "subcontent',document.getElementById('menuopen" + _k + "'));";
                                menuopen = "id=menuopen" + _k;
                                _k++;
                            }
                            // For section 0 and the second subsection overall (_j = 1), this
                            // yields class "0subcontent" and id "0subcontent1", which
                            // showMenu(1,'0subcontent',this) toggles; because _j is not reset, a
                            // later section's first subsection can be numbered 2 or more.
                            _content.AppendFormat("<h2  class=\"subtitle\"><a {4} onclick=\"showMenu({1},'{0}subcontent',this);\"><span style=\" filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='/images/menu/menu{3}.png',sizingMethod='image');\"></span>{2}</a></h2>\n", _i, _j, dr["ModuleName"].ToString(), dr["Ico"].ToString(), menuopen);
                            _content.AppendFormat("<div  class=\"{0}subcontent\" id=\"{0}subcontent{1}\" style=\"display:none\">\n <ul>\n ", _i, _j);

                            menuopen = "";
                        }
                    }
                    // Each row yields one link that calls fGotoifm with the permit's LinkUrl; it
                    // lands in _menu2 or _content depending on _num1.
                    if (_num1 == 1)
                    {
                        _menu2.AppendFormat("<li><a href=\"javascript:fGotoifm('{0}');\">{2}</a></li>\n", dr["LinkUrl"].ToString(), _i, dr["PermitName"].ToString());
                    }
                    else
                    {
                        _content.AppendFormat("<li><a href=\"javascript:fGotoifm('{0}');\">{2}</a></li>\n", dr["LinkUrl"].ToString(), _i, dr["PermitName"].ToString());
                    }

                    // When the next row belongs to another module, the open list is closed (only
                    // the ul in _menu2, or the ul and subsection div in _content) and _j advances;
                    // on the last row the closing goes to _content.
                    if (i < _objDs.Tables[0].Rows.Count - 1 && dr["ModuleName"].ToString() != _objDs.Tables[0].Rows[i + 1]["ModuleName"].ToString())
                    {
                        if (_num1 == 1)
                            _menu2.Append(" </ul>\n");
                        else
                            _content.Append(" </ul>\n</div>\n");
                        _j++;
                    }
                    else if (i == _objDs.Tables[0].Rows.Count - 1)
                    {
                        _content.Append(" </ul>\n</div>\n");
                    }
                    // A child row ends its section when the next row has another parent, unless
                    // that next row is the top-level module named after this row's parent, whose
                    // links continue in the same section. Ending closes the content div, flushes
                    // the buffers into _menu in header, direct-link, subsection order, and
                    // advances _i.
                    if (dr["ParentName"].ToString() != string.Empty && i < _objDs.Tables[0].Rows.Count - 1 && dr["ParentModule"].ToString() != _objDs.Tables[0].Rows[i + 1]["ParentModule"].ToString() && dr["ParentName"].ToString() != _objDs.Tables[0].Rows[i + 1]["ModuleName"].ToString())
                    {

                        _content.Append("</div>\n");
                        _menu.AppendFormat("{0}{1}{2}", _menu3.ToString(), _menu2.ToString(), _content.ToString());
                        _content.Remove(0, _content.Length);
                        _menu3.Remove(0, _menu3.Length);
                        _menu2.Remove(0, _menu2.Length);
                        _i++;
                    }
                    // A top-level row ends its section when the next row is another module; the
                    // extra closing div is needed only in the _num2 case, where the div opened for
                    // the parent heading was not closed by the list closing above.
                    if (dr["ParentName"].ToString() == string.Empty && i < _objDs.Tables[0].Rows.Count - 1 && dr["ModuleName"].ToString() != _objDs.Tables[0].Rows[i + 1]["ModuleName"].ToString())
                    {
                        if (_num2 == 1)
                        {
                            _content.Append("</div>\n");
                        }
                        _menu.AppendFormat("{0}{1}{2}", _menu3.ToString(), _menu2.ToString(), _content.ToString());
                        _content.Remove(0, _content.Length);
                        _menu3.Remove(0, _menu3.Length);
                        _menu2.Remove(0, _menu2.Length);
                        _i++;
                    }
                    Category = dr["ModuleName"].ToString();
                    pkname = dr["ParentModule"].ToString();
                    // While Category2name is empty it takes the first parent name, and after that
                    // each top-level row sets it to its own module name.
                    if (dr["ParentName"].ToString() != string.Empty && Category2name == string.Empty)
                    {
                        Category2name = dr["ParentName"].ToString();
                    }
                    else if (dr["ParentName"].ToString() == string.Empty)
                    {
                        Category2name = Category;
                    }
                }
                // The last section never meets the next-row tests, so it is flushed here after the
                // loop.
                _menu.AppendFormat("{0}{1}{2}", _menu3.ToString(), _menu2.ToString(), _content.ToString());
                // Placed after the menu markup so the anchors it looks up by menuopen id already
                // exist when it expands the flagged sections.
                _menu.AppendFormat("<script type=\"text/javascript\">{0}</script>", openScript);
                Session["menu"] = _menu.ToString();
                Session["ismenu"] = "2";
            }

            return Session["menu"].ToString();
        }
    }
}
