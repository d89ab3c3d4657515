namespace ZenviVia.Web.Blog.Pages
{
    public partial class BlogEntry
    {
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.FormView FormView1;
        protected global::System.Web.UI.WebControls.DataList DataList1;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected global::System.Web.UI.WebControls.FormView FormView2;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource3;
    }
}
