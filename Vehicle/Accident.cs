/*
 * Holds one vehicle accident record and moves it to and from SQL Server. AddNewAccident sends the
 * fields to the AddNewAccident stored procedure over its own connection and hands back the key
 * that the procedure returns in an output parameter. GetAccidents runs a parameterized text query
 * through SqlHelper for all records of one vehicle. Both methods catch any exception, put its
 * message in ErrMsg and return false or null instead of throwing. The properties must be set
 * before AddNewAccident, since it reads the backing fields directly.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Vehicle
{
    /// <summary>
    /// 车辆事故记录
    /// </summary>
    public class Accident
    {
        #region 用到的指令
        /// <summary>
        /// The stored procedure name and its parameter names; parameters bind by name, so each must
        /// match the procedure's declaration, and VEHICLEID is also used by the query in
        /// GetAccidents.
        /// </summary>
        private const string ADD_NEW_ACCIDENT = "AddNewAccident";
        private const string ACCIDENTDATE = "@accidentdate";
        private const string ACCIDENTPLACE = "@accidentplace";
        private const string DAMAGEPART = "@damagepart";
        private const string INDEMNITYMONEY = "@indemnitymoney";
        private const string INSURANCEDEPARTMENT = "@insurancedepartment";
        private const string RESPONSIBILITYCONFIRM = "@responsibilityconfirm";
        private const string USERID = "@userid";
        private const string VEHICLEID = "@vehicleid";
        private const string _PKID = "@PKID";

        #endregion
        #region 属性
        private int pkid;
        private int userid;
        private int vehicleid;
        private string accidentplace;
        private string damagepart;
        private string insurancedepartment;
        private string responsibilityconfirm;
        /// <summary>
        /// If never set, this stays DateTime.MinValue, which is outside the SmallDateTime range of
        /// its parameter, so the insert fails and ends in the catch.
        /// </summary>
        private DateTime accidentdate;
        /// <summary>
        /// The amount is kept as text and sent as NVarChar, with no numeric parsing here.
        /// </summary>
        private string indemnitymoney;
        private DataAccess access = new DataAccess();
        /// <summary>
        /// Holds the message of the last caught exception; a later successful call does not clear
        /// it.
        /// </summary>
        public string ErrMsg; 
        #endregion
        #region 公共属性
        public int PKID
        {
            get { return pkid; }
            set { pkid = value; }
        }
        public DateTime AccidentDate
        {
            get { return accidentdate; }
            set { accidentdate = value; }
        }
        public string AccidentPlace
        {
            get { return accidentplace; }
            set { accidentplace = value; }
        }
        public string DamagePart
        {
            get { return damagepart; }
            set { damagepart = value; }
        }
        public string IndemnityMoney
        {
            get { return indemnitymoney; }
            set { indemnitymoney = value; }
        }
        public string InsuranceDepartment
        {
            get { return insurancedepartment; }
            set { insurancedepartment = value; }
        }
        public string ResponsibilityConfirm
        {
            get { return responsibilityconfirm; }
            set { responsibilityconfirm = value; }
        }
        public int UserID
        {
            get { return userid; }
            set { userid = value; }
        }
        public int VehicleID
        {
            get { return vehicleid; }
            set { vehicleid = value; }
        }

        #endregion
        #region 方法
        public bool AddNewAccident(out int id)
        {
            // Set first so the out parameter has a defined value, 0, on every failure path.
            id = 0;
            // Created outside the try so that the finally block can reach it and close it on
            // success and on failure alike.
            SqlConnection cn = new SqlConnection(SystemConfig.ConnectionString);
            try
            {
                SqlCommand com = new SqlCommand(ADD_NEW_ACCIDENT, cn);
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.Add(ACCIDENTDATE, SqlDbType.SmallDateTime);
                com.Parameters.Add(ACCIDENTPLACE, SqlDbType.NVarChar);
                com.Parameters.Add(DAMAGEPART, SqlDbType.NVarChar);
                com.Parameters.Add(INDEMNITYMONEY, SqlDbType.NVarChar);
                com.Parameters.Add(INSURANCEDEPARTMENT, SqlDbType.NVarChar);
                com.Parameters.Add(RESPONSIBILITYCONFIRM, SqlDbType.NVarChar);
                com.Parameters.Add(USERID, SqlDbType.Int);
                com.Parameters.Add(VEHICLEID, SqlDbType.Int);
                // The procedure writes the new row's key here; it can only be read after
                // ExecuteNonQuery has run.
                com.Parameters.Add(_PKID, SqlDbType.Int).Direction = ParameterDirection.Output;
                com.Parameters[ACCIDENTDATE].Value = this.accidentdate;
                com.Parameters[ACCIDENTPLACE].Value = this.accidentplace;
                com.Parameters[DAMAGEPART].Value = this.damagepart ;
                com.Parameters[INDEMNITYMONEY].Value = this.indemnitymoney ;
                com.Parameters[INSURANCEDEPARTMENT].Value = this.insurancedepartment;
                com.Parameters[RESPONSIBILITYCONFIRM].Value = this.responsibilityconfirm;
                com.Parameters[USERID].Value = this.userid;
                com.Parameters[VEHICLEID].Value = this.vehicleid;
                cn.Open();
                com.ExecuteNonQuery();
                // If the procedure leaves the output unset, its value is DBNull and this
                // conversion throws, so the method returns false with id still 0.
                id = Convert.ToInt32(com.Parameters[_PKID].Value);
                return true;
            }
            catch (Exception e)
            {
                // Connection, conversion and procedure errors all end here and are reported only
                // through ErrMsg and the false return.
                ErrMsg = e.Message;
                return false;
            }
            finally
            {
                cn.Close();
            }
        }
        /// <summary>
        /// 得到某个车辆的所有事故记录
        /// </summary>
        public DataSet GetAccidents(int id)
        {
            // VehicleID is the filter, so it is left out of the selected columns; the value is
            // passed as a parameter, not joined into the text.
            string sql = "SELECT [PKID],[AccidentDate],[AccidentPlace],[DamagePart],[IndemnityMoney],[InsuranceDepartment],[ResponsibilityConfirm],[UserID] "
                        +" FROM oaAccidentRecord WHERE VehicleID=@vehicleid";
            SqlParameter[] parms = new SqlParameter[]{
				new SqlParameter(VEHICLEID,SqlDbType.Int)
									   };
            parms[0].Value = id;
            try
            {
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, sql, parms);
            }
            catch (Exception e)
            {
                ErrMsg = e.Message;
                // Null means the query failed; the reason is in ErrMsg.
                return null;
            }
        } 
        #endregion
    }

}
