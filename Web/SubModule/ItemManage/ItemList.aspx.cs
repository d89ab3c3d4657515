/*
 * Lets the user tick rows of oaItems in GridViewItem and either delete them or set their
 * isScrapped value to the one chosen in DropDownList1. Each action ends by redirecting to
 * ItemList.aspx, and Button3 goes to NewItemDetail.aspx.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Web.SubModule.ItemManage
{
    public class ItemList : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected GridView GridViewItem;
        protected SqlDataSource SqlDataSource1;
        protected DropDownList DropDownList1;
        protected Button Button1;
        protected Button Button2;
        protected Button Button3;

        DataAccess data = new DataAccess();
        DataSet ds = new DataSet();
        string idstr;

        protected void Page_Load(object sender, EventArgs e)
        {
                        
        }
        
        
        private void FirstIn()
        {
            ds = data.GetDataSet("id,ItemName,UseStats,UseDepart,ProductUnit,ProductDate,BuyPrince,Total,Depreciation,NetCost", "oaItems", " 1=1 order by id desc");           
            this.GridViewItem.DataSource = ds.Tables[0];
            this.GridViewItem.DataBind();
        }



        protected void Button2_Click(object sender, EventArgs e)
        {
            try
            {
            // Tools.GetIds reads the id key of each row whose CheckBox control is ticked. Any
            // failure is rethrown with a message naming the multi-row delete, with the original
            // exception kept as the inner one.
            data.DeleteRows(Tools.GetIds("id", "CheckBox", GridViewItem), "id", "oaItems");
            }
            catch (Exception err)
            {

                throw new Exception("删除多条资产错误", err);
            }
            
            Response.Redirect("ItemList.aspx");
        }
        protected void Button3_Click(object sender, EventArgs e)
        {
            Response.Redirect("NewItemDetail.aspx");
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Tools.GetIdstr joins the ticked ids into the list used by the IN clause below.
            idstr = Tools.GetIdstr(Tools.GetIds("id", "CheckBox", GridViewItem),1);

            try
            {
            data.UpdateRow("oaItems", " isScrapped = " +this.DropDownList1.SelectedValue+" where id in (" + idstr + ")");
            }
            catch (Exception err)
            {

                throw new Exception("更新多条资产错误", err);
            }

            // The redirect reloads the page with a fresh GET, so the grid shows the changed rows.
            Response.Redirect("ItemList.aspx");

        }
    }
}
