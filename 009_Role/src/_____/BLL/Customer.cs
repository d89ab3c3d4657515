using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using ZenviVia.Data;

namespace ZenviVia.Role
{
    /// <summary>
    /// 客户信息(oaCustomers)和客户类型(oaCustomerType)
    /// </summary>
    public class Customer
    {
        private const string COLUMNS = "CustomerName,CustomerKeyword,CustomerType,CustomerIndustory,CustomerState,CustomerSource,CustomerRevenue,CustomerStaffNum,CustomerTel,CustomerFax,CustomerEmail,CustomerHomepage,CustomerAddress,Remarks";

        public int CustomerID;
        public string CustomerName, CustomerKeyword, CustomerType, CustomerIndustory, CustomerState, CustomerSource, CustomerRevenue,
            CustomerStaffNum, CustomerTel, CustomerFax, CustomerEmail, CustomerHomepage, CustomerAddress, Remarks;

        private SqlParameter[] Parameters()
        {
            string[] values = { CustomerName, CustomerKeyword, CustomerType, CustomerIndustory, CustomerState, CustomerSource, CustomerRevenue,
                CustomerStaffNum, CustomerTel, CustomerFax, CustomerEmail, CustomerHomepage, CustomerAddress, Remarks };
            string[] names = COLUMNS.Split(',');
            DataAccess da = new DataAccess();
            SqlParameter[] parameters = new SqlParameter[names.Length + 1];
            for (int i = 0; i < names.Length; i++)
                parameters[i] = da.MakeInParam("@" + names[i], SqlDbType.NVarChar, 255, values[i]);
            parameters[names.Length] = da.MakeInParam("@CustomerID", SqlDbType.Int, 4, CustomerID);
            return parameters;
        }

        public int AddCustomerInfo()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SystemConfig.ConnectionString, CommandType.Text,
                "INSERT INTO oaCustomers (" + COLUMNS + ") VALUES (" + Regex.Replace(COLUMNS, @"\w+", "@$0") + ") SELECT SCOPE_IDENTITY()", Parameters()));
        }

        public DataSet GetCustomerInfoByID(int customerID)
        {
            return new DataAccess().GetDataSet("*", "oaCustomers", "CustomerID=" + customerID);
        }

        public bool UpdateCustomerInfo()
        {
            return SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text,
                "UPDATE oaCustomers SET " + Regex.Replace(COLUMNS, @"\w+", "$0=@$0") + " WHERE CustomerID=@CustomerID", Parameters()) > 0;
        }

        public DataSet GetCustomerType()
        {
            return new DataAccess().GetDataSet("CustomerTypeID,CustomerTypeName", "oaCustomerType", "1=1 ORDER BY CustomerTypeID");
        }

        /// <summary>
        /// 类型名称尚不存在时返回true
        /// </summary>
        public bool CheckCustomerType(string customerType)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SystemConfig.ConnectionString, CommandType.Text,
                "SELECT COUNT(*) FROM oaCustomerType WHERE CustomerTypeName=@CustomerTypeName",
                new DataAccess().MakeInParam("@CustomerTypeName", SqlDbType.NVarChar, 50, customerType))) == 0;
        }

        public bool AddCustomerType(string customerType)
        {
            return SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text,
                "INSERT INTO oaCustomerType (CustomerTypeName) VALUES (@CustomerTypeName)",
                new DataAccess().MakeInParam("@CustomerTypeName", SqlDbType.NVarChar, 50, customerType)) > 0;
        }
    }
}
