/*
 * Shows meetings in GridView1 and deletes the ticked ones in one batch.
 */
namespace ZenviVia.Web.SubModule.Meeting
{
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using ZenviVia.Data;
	using ZenviVia.Role;
	using ZenviVia.Model;

	public class List : System.Web.UI.Page
	{
		protected UserAllow UserAllow1;
		protected System.Web.UI.WebControls.GridView GridView1;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;

		protected void Page_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// 批量删除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Del_Click(object sender, EventArgs e)
		{
			DataAccess data = new DataAccess();
			// Tools.GetIds is called with ID, CheckMeet and GridView1, and DeleteRows removes the
			// returned ids from oaMeeting by its ID column. Redirecting to the same URL then
			// issues a fresh GET, so the grid shows the remaining rows and a refresh does not
			// repeat the post.
			data.DeleteRows(Tools.GetIds("ID", "CheckMeet", GridView1), "ID", "oaMeeting");
			Response.Redirect(Request.Url.ToString());
		}
	}
}
