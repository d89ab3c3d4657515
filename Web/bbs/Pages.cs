/*
 * Declares the Pages enumeration, whose single member admin_forums has value 0.
 */
using System.Web;

namespace ZenviVia.Web.bbs
{
	public enum Pages
	{
		admin_forums = 0
	}
}
