using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ZenviVia.Data;

namespace ZenviVia.Role
{
    /// <summary>
    /// Company 类摘要说明
    /// </summary>
    public class Company
    {
        public string ErrorMessage;

        //公司下所有部门的用户ID,以","结尾
        public string GetUserIDsByCompanyID(int id)
        {
            StringBuilder sb = new StringBuilder();
            string sql = "select u.UserID from oaUsers u inner join oaptDepartment d on d.DepartmentCode=u.DeptCode where d.CompanyCode=" + id;
            try
            {
                using (SqlDataReader dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sql))
                {
                    while (dr.Read())
                    {
                        sb.Append(dr.GetValue(0) + ",");
                    }
                }
                return sb.ToString();
            }
            catch (Exception err)
            {
                ErrorMessage = err.Message;
                return null;
            }
        }
    }
}
