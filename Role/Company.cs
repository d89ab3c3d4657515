/*
 * Gathers the DepartmentCode of every oaptDepartment row with the given CompanyCode and returns
 * Department.GetUserIDsByDeptIDS for that array.
 */
using System.Data;
using ZenviVia.Data;

namespace ZenviVia.Role
{
    /// <summary>
    /// Company 类摘要说明
    /// </summary>
    public class Company
    {
        //公司下所有部门的用户ID,以","结尾
        public string GetUserIDsByCompanyID(int id)
        {
            DataTable depts = new DataAccess().GetDataSet("DepartmentCode", "oaptDepartment", "CompanyCode=" + id).Tables[0];
            string[] ids = new string[depts.Rows.Count];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = depts.Rows[i][0].ToString();
            }
            return new Department().GetUserIDsByDeptIDS(ids);
        }
    }
}
