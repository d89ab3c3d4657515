/*
 * Reads six application settings once, on the class's first use, and shares them as static
 * read-only fields.
 */
using System;
using System.Configuration;
using System.Web;

namespace ZenviVia.Role
{
	/// <summary>
	/// SystemConfig 的摘要说明。
	/// </summary>
	public class SystemConfig
	{
		public SystemConfig()
		{
		}
		/// <summary>
		/// A missing key makes ToString throw in the static initializer, so any first use of
		/// SystemConfig fails. A missing PageSize becomes 0 instead, since Convert.ToInt32 of null
		/// gives 0.
		/// </summary>
		public static readonly string ConnectionString = ConfigurationSettings.AppSettings["ConnectionString"].ToString();
		public static readonly int PageSize = Convert.ToInt32(ConfigurationSettings.AppSettings["PageSize"]);
		public static readonly string IndexConnectionString = ConfigurationSettings.AppSettings["IndexConnectionString"].ToString();
		public static readonly string EmailPath = ConfigurationSettings.AppSettings["EmailPath"].ToString();
		public static readonly string EnableEscape = ConfigurationSettings.AppSettings["EnableEscape"].ToString();
		public static readonly string EnableSMS = ConfigurationSettings.AppSettings["EnableSMS"].ToString();
		


	}
}
