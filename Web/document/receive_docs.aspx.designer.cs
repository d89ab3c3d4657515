namespace ZenviVia.Web.document
{
    /// <summary>receive_docs 的控件声明(原设计文件缺失)</summary>
    public partial class receive_docs
    {
        protected global::System.Web.UI.WebControls.DropDownList DdlYear;
        protected global::System.Web.UI.WebControls.DropDownList DdlMonth;
        protected global::System.Web.UI.WebControls.TextBox txtSltTitle;
        protected global::System.Web.UI.WebControls.Repeater receiveDocuments;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    }
}
