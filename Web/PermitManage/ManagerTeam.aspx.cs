/*
 * Lists the users who hold a chosen permit code. Button1 binds DropDownList1's value to
 * SqlDataSource2 as SelPermitCode and sets a query joining users, their permits and departments.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZenviVia.Web.PermitManage
{
    public partial class ManagerTeam : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
         // Removing any earlier parameter first keeps repeated clicks from adding a second
         // SelPermitCode.
         Parameter oldCode = this.SqlDataSource2.SelectParameters["SelPermitCode"];
         if (oldCode != null)
         {
             this.SqlDataSource2.SelectParameters.Remove(oldCode);
         }
         this.SqlDataSource2.SelectParameters.Add("SelPermitCode", this.DropDownList1.SelectedValue);
         // The four LIKE patterns find the code at the start, middle or end of a comma-separated
         // PermitCode list. Code 5 matches "5,8", "2,5,8", "2,5" and "2,5,", but not "15,8" or a
         // list that is only "5".
         this.SqlDataSource2.SelectCommand = "SELECT [TrueName], u.[UserID],[DeptCode] ,companycode FROM [oaUsers] as u Inner join oaptUserPermit as p on p.userid=u.userid inner join oaptDepartment as d on u.deptcode=d.departmentcode  WHERE (PermitCode Like  @SelPermitCode + ',%' or PermitCode Like  '%,' + @SelPermitCode + ',%' or  PermitCode Like  '%,' + @SelPermitCode or  PermitCode Like  '%,' + @SelPermitCode + ',')";
          
        }
    }
}
