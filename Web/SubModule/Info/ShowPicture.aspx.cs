/*
 * Sends the imgdata bytes of the oaInformation row whose InfoID is given in the query string as a
 * JPEG response.
 */
namespace ZenviVia.Web.SubModule.Info
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using ZenviVia.Data;

	public class ShowPicture : System.Web.UI.Page
	{
		private int id;

		protected void Page_Load(object sender, EventArgs e)
		{
			// A missing id converts to 0; a non-numeric id throws FormatException.
			id = Convert.ToInt32(Request.QueryString["id"]);
			DataAccess data = new DataAccess();

			DataSet ds = data.GetDataSet("InfoID,imgdata", " oaInformation", " InfoID=" + id);
			Response.ContentType = "image/jpeg";

			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				// A null image ends the loop, so the response carries only the JPEG content type
				// and no bytes.
				if(dr["imgdata"] == System.DBNull.Value)
				{
					break;
				}
				byte[] buffer = (byte[])dr["imgdata"];
				Response.BinaryWrite(buffer);
			}
		}
	}
}
