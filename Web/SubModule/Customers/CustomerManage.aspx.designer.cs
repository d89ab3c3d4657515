namespace ZenviVia.Web.SubModule.Customers
{
    public partial class CustomerManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.GridView CustomersList;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
