/*
 * Event arguments that carry a System.Web.UI.Page in the Page field.
 */
using System;
using System.Web.UI;

namespace ZenviVia.Role
{
    public class PageEventArgs : EventArgs
    {
        public Page Page;
    }
}
