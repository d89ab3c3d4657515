/*
 * Shows one asset's name, number, remarks and ID, read through Assets.GetAssetInfoByID using the
 * ID in the query string on the first request. Postbacks keep the values already on the controls.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZenviVia.Data;
using ZenviVia.Role;
public class SubModule_Assets_ViewAssetDetail : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected Label AssetNum;
    protected Label AssetName;
    protected Label Remarks;
    protected TextBox AssetID;
    protected Label ShowError;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            AssetDetailInfoBind();
        }
    }

    private void AssetDetailInfoBind()
    {
        Assets assets = new Assets();
        // The page needs a numeric ID in the query string, because int.Parse throws when it is
        // missing or not a number.
        int id = int.Parse(Request.QueryString["ID"]);
        DataSet AssetInfo = assets.GetAssetInfoByID(id);
        // The labels are filled only when exactly one row comes back. Otherwise they stay empty.
        if (AssetInfo.Tables[0].Rows.Count == 1)
        {
            AssetName.Text = AssetInfo.Tables[0].Rows[0]["AssetName"].ToString();
            AssetNum.Text = AssetInfo.Tables[0].Rows[0]["AssetNum"].ToString();
            Remarks.Text = AssetInfo.Tables[0].Rows[0]["Remarks"].ToString();
            AssetID.Text = AssetInfo.Tables[0].Rows[0]["AssetID"].ToString();
        }
    }
}
