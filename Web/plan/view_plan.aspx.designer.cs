public partial class view_plan
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txtPlanname;
    protected global::System.Web.UI.WebControls.DropDownList txtPlantype;
    protected global::System.Web.UI.WebControls.TextBox txtBegindate;
    protected global::System.Web.UI.WebControls.TextBox txtEnddate;
    protected global::System.Web.UI.WebControls.TextBox txtCreater;
    protected global::System.Web.UI.WebControls.DropDownList txtAuthor;
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.GridView PlanManage;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label lblTotal;
}
