using System;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Tests
{
    /// <summary>Test data made through the program's own classes.</summary>
    public static class Db
    {
        static readonly Random random = new Random();

        public static string Unique(string prefix)
        {
            // The parts are joined as text, not added. With prefix "u", 12345678 ticks and random
            // 42, the result is "u1234567842". The random part separates calls made within the
            // same tick.
            return prefix + DateTime.Now.Ticks % 100000000 + random.Next(1000);
        }

        /// <summary>A new user in department 1 with position 3 (员工), password "pw", and no permits beyond the defaults.</summary>
        public static int NewUser(string trueName, int deptCode = 1)
        {
            string name = Unique("u");
            Users.Reg(name, "pw", name + "@localhost", "", "", deptCode.ToString(), trueName);
            // The name is unique, so this finds exactly the user just registered.
            int id = Convert.ToInt32(Scalar("SELECT UserID FROM oaUsers WHERE UserName='" + name + "'"));
            Users.SetDefaultRole(id.ToString(), "3");
            return id;
        }

        public static string UserName(int id)
        {
            return Users.UserGetName(id.ToString());
        }

        public static object Scalar(string sql)
        {
            var t = new DataAccess().getDataSet(sql).Tables[0];
            // Gives null for no rows, otherwise the first column of the first row.
            return t.Rows.Count == 0 ? null : t.Rows[0][0];
        }

        /// <summary>Runs an INSERT and gives the new row's id.</summary>
        public static int Insert(string sql)
        {
            // SCOPE_IDENTITY runs in the same batch as the insert, so it returns this insert's id.
            return Convert.ToInt32(Scalar(sql + " SELECT SCOPE_IDENTITY()"));
        }

        /// <summary>A new department of company 1.</summary>
        public static int NewDept()
        {
            return Insert("INSERT INTO oaptDepartment (DepartmentName,CompanyCode) VALUES ('" + Unique("部门") + "',1)");
        }
    }
}
