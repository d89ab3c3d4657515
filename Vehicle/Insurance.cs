/*
 * Holds one vehicle insurance policy and reads, writes and deletes it in SQL Server through
 * SqlHelper with SystemConfig.ConnectionString. AddNewVehicleInsurance and UpdateInsuranceByIsrID
 * copy the current field values into positional parameter arrays, so the properties must be filled
 * first; GetInsuranceByIsrID fills them from the database, which lets a caller load, edit and
 * write back. GetInsuranceByIsuID instead returns a display DataSet in which codes are replaced by
 * labels and the holder's user id by a name. Most methods catch exceptions into ErrorMessage and
 * return false or null; GetInsuranceByIsuID lets them propagate.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Role;
namespace ZenviVia.Vehicle
{
    /// <summary>
    /// 车辆保险
    /// </summary>
    public class Insurance
    {
        /// <summary>
        /// InsuranceType and ExpireRemind are stored as integer codes; PolicyHolder is matched
        /// against oausers.userid in the display query.
        /// </summary>
        private int pkid, insurancetype, policyholder, expireremind;
        private string vehiclelicenses, insurancecompany, policynumber, remarks, insuremoney;
        private DateTime begindate, expiredate;
        /// <summary>
        /// Null until a caught failure sets it; later successful calls leave the old message in
        /// place.
        /// </summary>
        public string ErrorMessage = null;
        public int PKID
        {
            get { return pkid; }
            set { pkid = value; }
        }
        public string VehicleLicenses
        {
            get { return vehiclelicenses; }
            set { vehiclelicenses = value; }
        }
        public int InsuranceType
        {
            get { return insurancetype; }
            set { insurancetype = value; }
        }
        public string InsuranceCompany
        {
            get { return insurancecompany; }
            set { insurancecompany = value; }
        }
        public string PolicyNumber
        {
            get { return policynumber; }
            set { policynumber = value; }
        }
        public DateTime BeginDate
        {
            get { return begindate; }
            set { begindate = value; }
        }
        public DateTime ExpireDate
        {
            get { return expiredate; }
            set { expiredate = value; }
        }
        public string InsureMoney
        {
            get { return insuremoney; }
            set { insuremoney = value; }
        }
        public int PolicyHolder
        {
            get { return policyholder; }
            set { policyholder = value; }
        }
        public int ExpireRemind
        {
            get { return expireremind; }
            set { expireremind = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        /// <summary>
        /// 添加新保险
        /// </summary>
        public bool AddNewVehicleInsurance()
        {
            // Values are assigned by array index below, so the order here and the assignments must
            // stay in step; the names must match the procedure's parameters.
            SqlParameter[] parms = new SqlParameter[]{
				new SqlParameter("@vehiclelicenses",SqlDbType.NVarChar),
				new SqlParameter("@insurancetype",SqlDbType.Int) ,
				new SqlParameter("@insurancecompany",SqlDbType.NVarChar),
				new SqlParameter("@policynumber",SqlDbType.NVarChar),
				new SqlParameter("@begindate",SqlDbType.SmallDateTime),
				new SqlParameter("@expiredate",SqlDbType.SmallDateTime),
				new SqlParameter("@insuremoney",SqlDbType.NVarChar),
				new SqlParameter("@policyholder",SqlDbType.Int),
				new SqlParameter("@expireremind",SqlDbType.Int),
				new SqlParameter("@remarks",SqlDbType.NVarChar)
									   };
            parms[0].Value = this.vehiclelicenses;
            parms[1].Value = this.insurancetype;
            parms[2].Value = this.insurancecompany;
            parms[3].Value = this.policynumber;
            // Unset dates stay DateTime.MinValue, outside SmallDateTime's range, so the call fails
            // and returns false.
            parms[4].Value = this.begindate;
            parms[5].Value = this.expiredate;
            parms[6].Value = this.insuremoney;
            parms[7].Value = this.policyholder;
            parms[8].Value = this.expireremind;
            parms[9].Value = this.remarks;

            try
            {
                // True means only that no exception was thrown; the procedure's row count or
                // return value is not checked.
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.StoredProcedure,
                    "AddNewVehicleInsurance", parms);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// 得到所有保险
        /// </summary>
        public DataSet GetInsurances()
        {
            try
            {
                // Takes no parameters; null is returned only after an exception.
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure, "GetAllInsurances");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// 根据保险编号得到保险信息
        /// </summary>
        public bool GetInsuranceByIsrID(int id)
        {
            SqlParameter[] parms = new SqlParameter[]{
				new SqlParameter("@pkid",SqlDbType.Int)
									   };
            parms[0].Value = id;
            try
            {
                // The using block disposes the reader on every exit, including the returns inside
                // it and a thrown exception.
                using (SqlDataReader reader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,
                   CommandType.StoredProcedure, "GetInsuranceByIsrID", parms))
                {
                    // Only the first row is read; false is returned both when no row matches and
                    // on an exception, but only the exception sets ErrorMessage.
                    if (reader.Read())
                    {
                        // Columns are read by position 0 to 10, so the procedure's column order
                        // must match. A NULL string column becomes an empty string, while a NULL
                        // int or date column makes the conversion throw, leaving earlier fields
                        // already overwritten.
                        this.pkid = Convert.ToInt32(reader.GetValue(0));
                        this.vehiclelicenses = Convert.ToString(reader.GetValue(1));
                        this.insurancetype = Convert.ToInt32(reader.GetValue(2));
                        this.insurancecompany = Convert.ToString(reader.GetValue(3));
                        this.policynumber = Convert.ToString(reader.GetValue(4));
                        this.begindate = Convert.ToDateTime(reader.GetValue(5));
                        this.expiredate = Convert.ToDateTime(reader.GetValue(6));
                        this.insuremoney = Convert.ToString(reader.GetValue(7));
                        this.policyholder = Convert.ToInt32(reader.GetValue(8));
                        this.expireremind = Convert.ToInt32(reader.GetValue(9));
                        this.remarks = Convert.ToString(reader.GetValue(10));
                        return true;
                    }
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// 根据ID更新资料
        /// </summary>
        public bool UpdateInsuranceByIsrID(int id)
        {
            // The key comes from the id argument, not from the pkid field, so the row written is
            // the one named by id and pkid is left unchanged.
            SqlParameter[] parms = new SqlParameter[]{
				new SqlParameter("@pkid",SqlDbType.Int),
				new SqlParameter("@vehiclelicenses",SqlDbType.NVarChar),
				new SqlParameter("@insurancetype",SqlDbType.Int) ,
				new SqlParameter("@insurancecompany",SqlDbType.NVarChar),
				new SqlParameter("@policynumber",SqlDbType.NVarChar),
				new SqlParameter("@begindate",SqlDbType.SmallDateTime),
				new SqlParameter("@expiredate",SqlDbType.SmallDateTime),
				new SqlParameter("@insuremoney",SqlDbType.NVarChar),
				new SqlParameter("@policyholder",SqlDbType.Int),
				new SqlParameter("@expireremind",SqlDbType.Int),
				new SqlParameter("@remarks",SqlDbType.NVarChar)
									   };
            parms[0].Value = id;
            parms[1].Value = this.vehiclelicenses;
            parms[2].Value = this.insurancetype;
            parms[3].Value = this.insurancecompany;
            parms[4].Value = this.policynumber;
            parms[5].Value = this.begindate;
            parms[6].Value = this.expiredate;
            parms[7].Value = this.insuremoney;
            parms[8].Value = this.policyholder;
            parms[9].Value = this.expireremind;
            parms[10].Value = this.remarks;
            try
            {
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.StoredProcedure,
                    "UpdateInsuranceByIsrID",parms);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        public DataSet GetInsuranceByIsuID(int id)
        {
            // Codes 1 and 2 of InsuranceType and 0 and 1 of ExpireRemind become text labels; any
            // other code gives NULL because the CASE has no ELSE. CONVERT style 20 cut to char(10)
            // keeps only the yyyy-mm-dd part, and PolicyHolder becomes the user's true name, or
            // NULL if no user matches.
            string sql = "SELECT PKID,VehicleLicenses,InsuranceType=CASE InsuranceType WHEN 1 THEN '交强险' WHEN 2 THEN '承运人责任险' END,"
				+ "InsuranceCompany,"
				+ "PolicyNumber,CONVERT(char(10), BeginDate, 20) AS BeginDate,CONVERT(char(10), ExpireDate, 20) AS ExpireDate,"
				+ "InsureMoney,(select truename from oausers where userid=oaVehicleInsurance.PolicyHolder) AS PolicyHolder,"
				+ "ExpireRemind =CASE ExpireRemind WHEN 0 THEN '是' WHEN 1 THEN '否' END,Remarks FROM oaVehicleInsurance WHERE PKID="
                + "@pkid";
            SqlParameter[] parms = new SqlParameter[]{
				new SqlParameter("@pkid",SqlDbType.Int)
									   };
            parms[0].Value = id;
            // No try block here, so a failure reaches the caller as an exception and ErrorMessage
            // is not set.
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, sql, parms);
        }
        /// <summary>
        /// 删除多个记录
        /// </summary>
        /// <param name="IDS">要删除的Id数组</param>
        /// <param name="n">输出删除的数量</param>
        public bool DelVehicleInsuranceByIDS(string[] IDS, out int n)
        {
            // One parameter is reused for every deletion, and only its value changes on each pass.
            SqlParameter[] parms = new SqlParameter[]{
				new SqlParameter("@pkid",SqlDbType.Int)
									   };
            // Counts calls that completed without throwing, not rows the procedure actually
            // removed.
            n = 0;
            try
            {
                // Each id is deleted in its own call with no enclosing transaction. For
                // {"3","x","5"}, id 3 is deleted, "x" makes Convert.ToInt32 throw, and the method
                // returns false with n = 1, leaving 3 deleted and 5 untouched. An empty array
                // returns true with n = 0.
                foreach (string id in IDS)
                {
                    parms[0].Value = Convert.ToInt32(id);
                    SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.StoredProcedure,
                        "DelVehicleInsuranceByID", parms);
                    n++;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Deletions made before the failure remain; n still reports how many calls got
                // through.
                ErrorMessage = ex.Message;
                return false;
            }
        }
    }
}
