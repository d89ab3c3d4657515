/*
 * Holds one oaCustomers row in public fields. A caller fills the fields and then calls
 * AddCustomerInfo or UpdateCustomerInfo, which both send the fields through the same parameter
 * array built by Parameters. The read methods and the oaCustomerType methods are independent
 * single statements. A customer type name is only added without a duplicate if the caller checks
 * it first with CheckCustomerType.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;

namespace ZenviVia.Role
{
    /// <summary>
    /// 客户信息(oaCustomers)和客户类型(oaCustomerType)
    /// </summary>
    public class Customer
    {
        /// <summary>
        /// Used only as the WHERE key of UpdateCustomerInfo; the INSERT leaves it out and the
        /// database assigns the id.
        /// </summary>
        public int CustomerID;
        public string CustomerName, CustomerKeyword, CustomerType, CustomerIndustory, CustomerState, CustomerSource, CustomerRevenue,
            CustomerStaffNum, CustomerTel, CustomerFax, CustomerEmail, CustomerHomepage, CustomerAddress, Remarks;

        /// <summary>
        /// Builds a fresh array on each call. Null fields become DBNull through MakeInParam, and
        /// string values longer than the 255-character Size are cut by SqlClient.
        /// </summary>
        private SqlParameter[] Parameters()
        {
            DataAccess da = new DataAccess();
            SqlParameter[] parameters = {
                da.MakeInParam("@CustomerName", SqlDbType.NVarChar, 255, CustomerName),
                da.MakeInParam("@CustomerKeyword", SqlDbType.NVarChar, 255, CustomerKeyword),
                da.MakeInParam("@CustomerType", SqlDbType.NVarChar, 255, CustomerType),
                da.MakeInParam("@CustomerIndustory", SqlDbType.NVarChar, 255, CustomerIndustory),
                da.MakeInParam("@CustomerState", SqlDbType.NVarChar, 255, CustomerState),
                da.MakeInParam("@CustomerSource", SqlDbType.NVarChar, 255, CustomerSource),
                da.MakeInParam("@CustomerRevenue", SqlDbType.NVarChar, 255, CustomerRevenue),
                da.MakeInParam("@CustomerStaffNum", SqlDbType.NVarChar, 255, CustomerStaffNum),
                da.MakeInParam("@CustomerTel", SqlDbType.NVarChar, 255, CustomerTel),
                da.MakeInParam("@CustomerFax", SqlDbType.NVarChar, 255, CustomerFax),
                da.MakeInParam("@CustomerEmail", SqlDbType.NVarChar, 255, CustomerEmail),
                da.MakeInParam("@CustomerHomepage", SqlDbType.NVarChar, 255, CustomerHomepage),
                da.MakeInParam("@CustomerAddress", SqlDbType.NVarChar, 255, CustomerAddress),
                da.MakeInParam("@Remarks", SqlDbType.NVarChar, 255, Remarks),
                da.MakeInParam("@CustomerID", SqlDbType.Int, 4, CustomerID)};
            return parameters;
        }

        public int AddCustomerInfo()
        {
            // The INSERT and SELECT SCOPE_IDENTITY() run as one batch; the INSERT returns no
            // result set, so ExecuteScalar reads the new identity.
            string strSql = "INSERT INTO oaCustomers (CustomerName,CustomerKeyword,CustomerType,CustomerIndustory,CustomerState,CustomerSource," +
                "CustomerRevenue,CustomerStaffNum,CustomerTel,CustomerFax,CustomerEmail,CustomerHomepage,CustomerAddress,Remarks) " +
                "VALUES (@CustomerName,@CustomerKeyword,@CustomerType,@CustomerIndustory,@CustomerState,@CustomerSource," +
                "@CustomerRevenue,@CustomerStaffNum,@CustomerTel,@CustomerFax,@CustomerEmail,@CustomerHomepage,@CustomerAddress,@Remarks) " +
                "SELECT SCOPE_IDENTITY()";
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SystemConfig.ConnectionString, CommandType.Text, strSql, Parameters()));
        }

        public DataSet GetCustomerInfoByID(int customerID)
        {
            // Returns a DataSet whose table is named oaCustomers; it holds no rows when the id is
            // unknown.
            return new DataAccess().GetDataSet("*", "oaCustomers", "CustomerID=" + customerID);
        }

        public bool UpdateCustomerInfo()
        {
            string strSql = "UPDATE oaCustomers SET CustomerName=@CustomerName,CustomerKeyword=@CustomerKeyword,CustomerType=@CustomerType," +
                "CustomerIndustory=@CustomerIndustory,CustomerState=@CustomerState,CustomerSource=@CustomerSource,CustomerRevenue=@CustomerRevenue," +
                "CustomerStaffNum=@CustomerStaffNum,CustomerTel=@CustomerTel,CustomerFax=@CustomerFax,CustomerEmail=@CustomerEmail," +
                "CustomerHomepage=@CustomerHomepage,CustomerAddress=@CustomerAddress,Remarks=@Remarks WHERE CustomerID=@CustomerID";
            // True only if a row with CustomerID existed and was updated.
            return SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, strSql, Parameters()) > 0;
        }

        public DataSet GetCustomerType()
        {
            // "1=1" fills the WHERE that GetDataSet always adds, so the clause can carry only the
            // ORDER BY.
            return new DataAccess().GetDataSet("CustomerTypeID,CustomerTypeName", "oaCustomerType", "1=1 ORDER BY CustomerTypeID");
        }

        /// <summary>
        /// 类型名称尚不存在时返回true
        /// </summary>
        public bool CheckCustomerType(string customerType)
        {
            // True only when the count is 0, e.g. a name already stored once gives 1 and false.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SystemConfig.ConnectionString, CommandType.Text,
                "SELECT COUNT(*) FROM oaCustomerType WHERE CustomerTypeName=@CustomerTypeName",
                new DataAccess().MakeInParam("@CustomerTypeName", SqlDbType.NVarChar, 50, customerType))) == 0;
        }

        public bool AddCustomerType(string customerType)
        {
            // Inserts without checking for duplicates; that check is CheckCustomerType.
            return SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text,
                "INSERT INTO oaCustomerType (CustomerTypeName) VALUES (@CustomerTypeName)",
                new DataAccess().MakeInParam("@CustomerTypeName", SqlDbType.NVarChar, 50, customerType)) > 0;
        }
    }
}
