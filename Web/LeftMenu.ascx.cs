/*
 * Menu returns the string from a new TreeViewTest's outMenu call.
 */
using System.Web.UI;

namespace ZenviVia.Web
{
    /// <summary>
    /// 左侧菜单:用户权限内的模块和页面(TreeViewTest.outMenu)
    /// </summary>
    public class LeftMenu : UserControl
    {
        protected string Menu()
        {
            return new TreeViewTest().outMenu();
        }
    }
}
