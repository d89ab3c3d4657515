/*
 * Looks up departments and their users: department names by user or by code, a user's department
 * code, and the user ids of one or several departments as a comma-terminated list. Each lookup
 * runs a stored procedure or SQL text through SqlHelper and disposes its reader in a finally
 * block. Each method reports failure in its own way. The user-id methods return null and set
 * ErrorMessage, the name methods return a message string, and GetDeptCode returns 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using ZenviVia.Data;
using System.Text;

namespace ZenviVia.Role
{
    /// <summary>
    /// Department 类摘要说明
    /// </summary>
    public class Department
    {
        #region 构造函数
        public Department()
        {

        }
        #endregion

        #region 成员声明
        /// <summary>
        /// Set only by the two user-id methods when they catch an exception.
        /// </summary>
        public string ErrorMessage;
        private int departmentcode;
        private int parentdepartment;
        private string departmentname;
        private string departmentdesc;
        private string companycode;
        #endregion

        #region 成员属性
        public int DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }
        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }
        public int ParentDepartment
        {
            get { return parentdepartment; }
            set { parentdepartment = value; }
        }
        public string DepartmentDesc
        {
            get { return departmentdesc; }
            set { departmentdesc = value; }
        }
        public string CompanyCode
        {
            get { return companycode; }
            set { companycode = value; }
        }
        #endregion

        /// <summary>
        /// Runs GetUserIDsByDeptID once for each non-empty entry and appends every returned id with
        /// a trailing comma. For example, {"2","","5"} makes two calls and might give "11,12,30,".
        /// A non-numeric entry makes Convert.ToInt32 throw, so the whole call returns null with
        /// ErrorMessage set.
        /// </summary>
        public string GetUserIDsByDeptIDS(string[] ids)
        {
            SqlDataReader dr = null;

            StringBuilder sb = new StringBuilder();
            // 创建并赋值存储过程参数
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@DeptID", SqlDbType.Int) };
            try
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    if (!string.IsNullOrEmpty(ids[i]))
                    {
                        parameters[0].Value = Convert.ToInt32(ids[i]);
                        dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.StoredProcedure, "GetUserIDsByDeptID", parameters);
                        while (dr.Read())
                        {
                            sb.Append(dr.GetValue(0) + ",");
                        }
                        // Each reader is closed before the next department is queried; the finally
                        // block only disposes the last one.
                        dr.Close();
                    }
                }
                return sb.ToString();
            }
            catch (Exception err)
            {
                ErrorMessage = err.Message;
                return null;
            }
            finally
            {
                if (dr != null)
                    dr.Dispose();
            }

        }
        /// <summary>
        /// Single-department form. The result ends with a comma unless the department has no users,
        /// in which case it is empty.
        /// </summary>
        public string GetUserIDsByDeptID(int id)
        {
            StringBuilder sb = new StringBuilder();
            SqlDataReader dr = null;
            SqlParameter[] paras = new SqlParameter[] { new SqlParameter("@DeptID", SqlDbType.Int) };
            paras[0].Value = id;
            try
            {
                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.StoredProcedure, "GetUserIDsByDeptID", paras);
                while (dr.Read())
                {
                    sb.Append(dr.GetValue(0) + ",");
                }
                return sb.ToString();
            }
            catch (Exception err)
            {
                ErrorMessage = err.Message;
                return null;
            }
            finally
            {
                if (dr != null)
                    dr.Dispose();
            }

        }

        /// <summary>
        /// A missing user gives the fixed not-found text, and an exception gives the exception text
        /// with that same text appended.
        /// </summary>
        public static string GetDeptNameByUserID(int id)
        {
            SqlDataReader dr = null;
            SqlParameter[] paras = new SqlParameter[] { new SqlParameter("@UserID", SqlDbType.Int) };
            paras[0].Value = id;
            try
            {

                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.StoredProcedure, "GetDeptNameByUserID", paras);
                if (dr.Read())
                {
                    return Convert.ToString(dr.GetValue(0));
                }
                else
                {
                    return "部门不存在";

                }
            }
            catch (Exception err)
            {
                return err.ToString() + "部门不存在";
            }
            finally
            {
                if (dr != null)
                    dr.Dispose();
            }
        }

        /// <summary>
        /// Reads the department name directly from oaptdepartment by code. A missing department and
        /// a read error give two different fixed texts.
        /// </summary>
        public static string GetDeptNameByDeptID(int id)
        {
            string sql = "select departmentname from oaptdepartment where departmentcode=" + id;
            SqlDataReader dr = null;
            try
            {
                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sql);
                if (dr.Read())
                {
                    return Convert.ToString(dr.GetValue(0));
                }
                else
                {
                    return "部门不存在";

                }
            }
            catch (Exception)
            {
                return "读取错误";
            }
            finally
            {
                if (dr != null)
                    dr.Dispose();
            }

        }
        /// <summary>
        /// Returns 0 both when the user has no row and when the query fails, so a 0 result cannot
        /// tell these apart. GetInt32 throws if the value is null or not an int, which also ends in
        /// 0.
        /// </summary>
        public static int GetDeptCode(int usrid)
        {
            string sql = "select deptcode from oausers where userid=" + usrid;
            SqlDataReader dr = null;
            try
            {
                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sql);
                if (dr.Read())
                {
                    return dr.GetInt32(0);
                }
                else
                {
                    return 0;

                }
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                if (dr != null)
                    dr.Dispose();
            }

        }
    }
}
