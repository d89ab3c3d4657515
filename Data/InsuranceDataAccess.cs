/*
 * Reads insurance rows through stored procedures on the configured connection: a total row count,
 * and one page of rows returned either as data records or as a table view.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Data.Common;
using ZenviVia.Role;
namespace ZenviVia.Data
{
    public class InsuranceDataAccess
    {
        private string ConnectionString = SystemConfig.ConnectionString;
        public InsuranceDataAccess()
        { }
        public int CountTotalNumber()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, CommandType.StoredProcedure, "Insurance_Select_TotalNumber"));
        }
        /// <summary>
        /// Both result shapes run the same paging procedure with the same start index and page
        /// size; isDataSet only picks the returned form.
        /// </summary>
        public IEnumerable FindOrders(int startRowIndex, int maximumRows, bool isDataSet)
        {
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@StartRowIndex",SqlDbType.Int,4),
                    new SqlParameter("@MaximumRows",SqlDbType.Int,4)
					};
            parameters[0].Value = startRowIndex;
            parameters[1].Value = maximumRows;
            if (!isDataSet)
            {
                ArrayList returnList = new ArrayList();
                using (SqlDataReader reader = SqlHelper.ExecuteReader(ConnectionString, CommandType.StoredProcedure, "Insurance_Select_Pagination", parameters))
                {
                    // Enumerating the reader yields one DbDataRecord per row, and each is
                    // collected before the using block closes the reader.
                    foreach (DbDataRecord record in reader)
                    {
                        returnList.Add(record);
                    }
                }
                return returnList;
            }

            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, "Insurance_Select_Pagination", parameters);
            // The view covers only the first result table the procedure returns.
            return ds.Tables[0].DefaultView;
        }
    }
}
