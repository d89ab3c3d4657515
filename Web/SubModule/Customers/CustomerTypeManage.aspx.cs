/*
 * Lists customer types in a grid and adds a new one after Customer confirms that the trimmed name
 * is not taken. The outcome is reported in ShowResult.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZenviVia.Data;
using ZenviVia.Role;

public class SubModule_Customers_CustomerTypeManage : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected TextBox NewCustomerType;
    protected Button AddCustomerType;
    protected Label ShowResult;
    protected GridView CustomerTypeList;
    protected Panel Panel1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The grid is bound on every request, and Page_Load runs before the click handler, so a
        // type added in a postback shows in the grid only on a later request.
        BindGridView();
    }
    /// <summary>
    /// 将用户类型列表绑定到GridView控件
    /// </summary>
    private void BindGridView()
    {
        CustomerTypeList.DataSource = cs.GetCustomerType();
        CustomerTypeList.DataBind();
    }
    
    private Customer cs = new Customer();
    public string CustomerType;
    /// <summary>
    /// 添加用户类型
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AddCustomerType_Click(object sender, EventArgs e)
    {
        CustomerType = NewCustomerType.Text.Trim();
        if (CustomerType == "")
        {
            ShowResult.Text = "请输入用户类型名称！";
            return;
        }
        // A true result from CheckCustomerType leads to the insert and a false one to the
        // already-exists message, so true means the name is free.
        if (cs.CheckCustomerType(CustomerType))
        {
            if (cs.AddCustomerType(CustomerType))
                ShowResult.Text = "添加用户分类成功!";
            else
                ShowResult.Text = "添加用户分类失败!";
        }
        else
        {
            ShowResult.Text = "对不起，<b>"+CustomerType+"</b>已存在！";
        }
    }
}
