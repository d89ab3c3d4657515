/*
 * Holds one vehicle expense record and reads and writes it through SqlHelper, using SystemConfig's
 * connection string. Callers set the properties and then call AddNewVehicleExpense or
 * UpdateExpenseByExpID to write them, while GetExpenseByExpID loads a row back into the same
 * fields. GetExpenses and GetExpenseByEpsID return DataSets for listing and display instead. Most
 * methods catch failures, store the message in ErrorMessage and return false or null;
 * GetExpenseByEpsID lets exceptions reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Vehicle
{
    public class Expense
    {
        public string ErrorMessage;
        private int pkid;
        private string vehiclelicenses;
        /// <summary>
        /// Stored as an integer code. GetExpenseByEpsID's query maps 1 to 13 to names, with both 10
        /// and 13 shown as 长途补助; any other value comes back as NULL.
        /// </summary>
        private int expensetype;
        private DateTime expensedate;
        /// <summary>
        /// Held and sent as an int, so only whole amounts can be stored.
        /// </summary>
        private int expensecosts;
        private string remarks;
        /// <summary>
        /// The claimant's user id. The detail query replaces it with that user's truename from
        /// oausers.
        /// </summary>
        private int userid;

        /// <summary>
        /// 费用主键
        /// </summary>
        public int PKID
        {
            get { return pkid; }
            set { pkid = value; }
        }

        /// <summary>
        /// 车辆牌号
        /// </summary>
        public string VehicleLicenses
        {
            get { return vehiclelicenses; }
            set { vehiclelicenses = value; }
        }

        /// <summary>
        /// 费用类型
        /// 油耗,工资,修理费,停车费,车辆保养,洗车费,交通费,过路费,的士费,长途补助,办理车辆手续费,住宿费,长途补助
        /// </summary>
        public int ExpenseType
        {
            get { return expensetype; }
            set { expensetype = value; }
        }

        /// <summary>
        /// 费用日期
        /// </summary>
        public DateTime ExpenseDate
        {
            get { return expensedate; }
            set { expensedate = value; }
        }

        /// <summary>
        /// 费用金额
        /// </summary>
        public int ExpenseCosts
        {
            get { return expensecosts; }
            set { expensecosts = value; }
        }

        /// <summary>
        /// 费用备注
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// 报销人
        /// </summary>
        public int UserID
        {
            get { return userid; }
            set { userid = value; }
        }

        /// <summary>
        /// 添加新的费用
        /// </summary>
        /// <returns></returns>
        public bool AddNewVehicleExpense()
        {
            // Parameter order matches the index assignments below. No key is sent, and unlike
            // AddNewDriver nothing is read back.
            SqlParameter[] parameters = {
                                            new SqlParameter("@vehiclelicenses", SqlDbType.NVarChar),
                                            new SqlParameter("@expensetype", SqlDbType.Int,4),
                                            new SqlParameter("@expensedate", SqlDbType.SmallDateTime),
                                            new SqlParameter("@expensecosts", SqlDbType.Int,4),
                                            new SqlParameter("@remarks", SqlDbType.NVarChar),
                                            new SqlParameter("@userid", SqlDbType.Int,4)
                                        };
            parameters[0].Value = this.vehiclelicenses;
            parameters[1].Value = this.expensetype;
            parameters[2].Value = this.expensedate;
            parameters[3].Value = this.expensecosts;
            parameters[4].Value = this.remarks;
            parameters[5].Value = this.userid;

            try
            {
                // Returns true whenever the procedure runs without an exception.
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"AddNewVehicleExpense",parameters);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 获取所有车辆费用记录
        /// </summary>
        /// <returns></returns>
        public DataSet GetExpenses()
        {
            // Returns raw columns, leaving the type code and user id as numbers, with the highest
            // key first.
            string sqlstr = "SELECT PKID,VehicleLicenses,ExpenseType,ExpenseDate,ExpenseCosts,Remarks,UserID FROM oaVehicleExpenses " +
                            " ORDER BY PKID DESC";
            try
            {
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,sqlstr);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 通过费用单号获取费用信息
        /// </summary>
        /// <param name="id">费用单号</param>
        /// <returns></returns>
        public DataSet GetExpenseByEpsID(int id)
        {
            // Builds a display query. ExpenseType becomes a label, the date becomes its
            // 10-character yyyy-mm-dd text through style 20, and UserID becomes the user's name.
            // id is an int, so only digits are appended.
            string sqlstr = @"select PKID,VehicleLicenses,ExpenseType=CASE ExpenseType WHEN 1 THEN '油耗' WHEN 2 THEN '工资' WHEN 3 THEN '修理费' WHEN 4 THEN '停车费' WHEN 5 THEN '车辆保养'" +
                            " WHEN 6 THEN '洗车费' WHEN 7 THEN '交通费' WHEN 8 THEN '过路费' WHEN 9 THEN '的士费' WHEN 10 THEN '长途补助' WHEN 11 THEN '办理车辆手续费' WHEN 12 THEN '住宿费'" +
                            " WHEN 13 THEN '长途补助' END,CONVERT(char(10), ExpenseDate, 20) AS ExpenseDate,ExpenseCosts,Remarks,(select truename from oausers where userid=oaVehicleExpenses.UserID) AS UserID FROM oaVehicleExpenses WHERE PKID=" + id;
            // There is no catch here, so errors propagate to the caller and ErrorMessage is not
            // set.
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,sqlstr);
        }

        /// <summary>
        /// 通过费用主键查询
        /// </summary>
        /// <param name="id">费用单主键</param>
        /// <returns></returns>
        public bool GetExpenseByExpID(int id)
        {
            SqlParameter[] parameters = {
                                            new SqlParameter("@pkid",SqlDbType.Int,4)
                                        };
            parameters[0].Value = id;
            SqlDataReader dr = null;
            try
            {
                // Reads columns 0 to 6 by position, so the procedure must return them in the field
                // order used here.
                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.StoredProcedure,"GetExpenseByExpID",parameters);
                if (dr.Read())
                {
                    // A DBNull in any int or DateTime column throws, which returns false. Fields
                    // assigned before that column keep their new values; a DBNull string becomes
                    // an empty string.
                    this.pkid = Convert.ToInt32(dr.GetValue(0));
                    this.vehiclelicenses = Convert.ToString(dr.GetValue(1));
                    this.expensetype = Convert.ToInt32(dr.GetValue(2));
                    this.expensedate = Convert.ToDateTime(dr.GetValue(3));
                    this.expensecosts = Convert.ToInt32(dr.GetValue(4));
                    this.remarks = Convert.ToString(dr.GetValue(5));
                    this.userid = Convert.ToInt32(dr.GetValue(6));
                    return true;
                }
                // No matching row leaves the fields and ErrorMessage unchanged.
                return false;
            }
            catch(Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }

        /// <summary>
        /// Writes the current field values to the row whose key is id; the pkid field is not used.
        /// It returns true whenever the procedure runs without an exception, whether or not any row
        /// matched.
        /// </summary>
        public bool UpdateExpenseByExpID(int id)
        {
            SqlParameter[] parameters = {
                                            new SqlParameter("@pkid", SqlDbType.Int,4),
                                            new SqlParameter("@vehiclelicenses", SqlDbType.NVarChar),
                                            new SqlParameter("@expensetype", SqlDbType.Int,4),
                                            new SqlParameter("@expensedate", SqlDbType.SmallDateTime),
                                            new SqlParameter("@expensecosts", SqlDbType.Int,4),
                                            new SqlParameter("@remarks", SqlDbType.NVarChar),
                                            new SqlParameter("@userid", SqlDbType.Int,4)
                                        };
            parameters[0].Value = id;
            parameters[1].Value = this.vehiclelicenses;
            parameters[2].Value = this.expensetype;
            parameters[3].Value = this.expensedate;
            parameters[4].Value = this.expensecosts;
            parameters[5].Value = this.remarks;
            parameters[6].Value = this.userid;
            try
            {
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"UpdateExpenseByExpID",parameters);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 删除选定的车辆费用
        /// </summary>
        /// <param name="IDS"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public bool DelExpenseByExpIDS(string[] IDS, out int n)
        {
            SqlParameter[] parameters = { 
                                            new SqlParameter("@pkid",SqlDbType.Int,4)
                                        };
            // n counts the deletions that ran before any failure. If a later id fails to convert
            // or delete, the method returns false, the remaining ids are skipped and earlier
            // deletions stay in place. A null array returns false with n at 0.
            n = 0;
            try
            {
                foreach (string id in IDS)
                {
                    parameters[0].Value = Convert.ToInt32(id);
                    SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"DelExpenseByExpID",parameters);
                    n++;
                }
                return true;
            }
            catch(Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }
    }
}
