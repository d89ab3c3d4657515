/*
 * Shows one asset for editing and saves changes through Assets. AssetInfoBind runs on every
 * request, postbacks included, and fills the text boxes only when exactly one row matches the ID
 * query value. Saving reads the posted form values directly rather than the controls, then
 * redirects to the detail page on success.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZenviVia.Role;

public partial class SubModule_Assets_ModifyAssetsInfo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        this.AssetInfoBind();
    }

    private void AssetInfoBind() 
    {
        Assets assets = new Assets();
        // Int32.Parse throws when the ID query value is missing or is not a number.
        int ID = Int32.Parse(Request.QueryString["ID"]);
        DataSet ds = assets.GetAssetInfoByID(ID);

        if (ds.Tables[0].Rows.Count == 1)
        {
            this.AssetName.Text = ds.Tables[0].Rows[0]["AssetName"].ToString();
            this.AssetNum.Text = ds.Tables[0].Rows[0]["AssetNum"].ToString();
            this.Remarks.Text = ds.Tables[0].Rows[0]["Remarks"].ToString();
            this.AssetID.Text = ds.Tables[0].Rows[0]["AssetID"].ToString();
           
        }
    
    }

    protected void SaveAssetsInfo_Click(object sender, EventArgs e)
    {
        Assets assets = new Assets();

        assets.AssetName = Request.Form["AssetName"].Trim();
        assets.AssetNum = Request.Form["AssetNum"].Trim();
        assets.Remarks = Request.Form["Remarks"].Trim();
        // AssetID comes from the posted field, so it must hold an integer or Convert.ToInt32
        // throws.
        assets.AssetID = Convert.ToInt32(Request.Form["AssetID"].Trim());
        if (assets.UpdateAssetInfo())
        {
            this.ShowError.Text = "修改资产信息成功！";
            Response.Redirect("ViewAssetDetail.aspx?ID=" + assets.AssetID);
     }
        else 
        {
            this.ShowError.Text = "修改资产信息失败！";
     }
    }   


}
