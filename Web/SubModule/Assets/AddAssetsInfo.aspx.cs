/*
 * Saves a new asset. The trimmed name, number and remarks text boxes fill an Assets object, and
 * AddAssetInfo stores it and returns its ID. The browser is then redirected to
 * ViewAssetDetail.aspx for that ID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZenviVia.Role;
using ZenviVia.Data;

public partial class SubModule_Assets_AddAssetsInfo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
       
    }
    protected void SaveAssetsInfo_Click(object sender, EventArgs e)
    {
        Assets _assets = new Assets();
        _assets.AssetName = AssetName.Text.Trim();
        _assets.AssetNum = AssetNum.Text.Trim();
        _assets.Remarks = Remarks.Text.Trim();
        int AssetID = _assets.AddAssetInfo();
        Response.Redirect("ViewAssetDetail.aspx?ID=" + AssetID);

    }
}
