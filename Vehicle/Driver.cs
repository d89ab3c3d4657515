/*
 * Holds one vehicle driver's record in private fields and moves it to and from the database
 * through SqlHelper, using the connection string in SystemConfig. Callers set the properties and
 * then call AddNewDriver or UpdateVehicleDriverByDrvID to write them, or call
 * GetVehicleDriverByDrvID to load a row into the same fields. List and detail reads return
 * DataSets instead of filling fields. Most methods catch exceptions, copy the message into
 * ErrorMessage and return -1, false or null, so callers must check the return value before reading
 * ErrorMessage. Nothing here clears ErrorMessage, so it can still hold the text of an earlier
 * failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Vehicle
{
    /// <summary>
    /// Carries one driver row. The field order matches the parameter order in the write methods and
    /// the column order read by GetVehicleDriverByDrvID, with pkid first only when reading or
    /// updating.
    /// </summary>
    public class Driver
    {
        #region Private Variants
        /// <summary>
        /// A public field rather than a property. The catch blocks below set it to the exception
        /// message, and it is left unchanged when a call succeeds.
        /// </summary>
        public string ErrorMessage;
        private int pkid;
        private int userid;
        private string username;
        private string worknum;
        /// <summary>
        /// Stored as an integer code. GetDriverInfoByDvrID's query shows 1 as 男 and 2 as 女; any
        /// other value comes back as NULL because the CASE has no ELSE.
        /// </summary>
        private int sex;
        private string idnum;
        /// <summary>
        /// Stored as an integer code. The detail query maps 1, 2 and 3 to 高中, 大学 and 研究生, and any
        /// other value to NULL.
        /// </summary>
        private int academic;
        /// <summary>
        /// The write methods send this and the other DateTime fields as SmallDateTime, which only
        /// covers 1900-01-01 to 2079-06-06. The unset default, DateTime.MinValue, lies outside that
        /// range, so these fields must be given real dates before writing.
        /// </summary>
        private DateTime birthdate;
        private string nativeplace;
        private string telnumber;
        private string cellphonenum;
        /// <summary>
        /// Written and loaded as an int. The detail query does not return this code; it returns the
        /// department name found through the driver's user record.
        /// </summary>
        private int departcode;
        private DateTime workdate;
        private int staffstatus;
        private string licensesnum;
        private DateTime getlicensesnum;
        private string motorcycletype;
        private int drivetimes;
        private string address;
        private string remarks;
        #endregion

        #region Public Variants
        /// <summary>
        /// 司机表主键
        /// </summary>
        public int PKID
        {
            get { return pkid; }
            set { pkid = value; }
        }

        /// <summary>
        /// 司机对应的用户编号
        /// </summary>
        public int UserID
        {
            get { return userid; }
            set { userid = value; }
        }

        /// <summary>
        /// 司机姓名
        /// </summary>
        public string UserName
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// 工号
        /// </summary>
        public string WorkNum
        {
            get { return worknum; }
            set { worknum = value; }
        }

        /// <summary>
        /// 性别
        /// </summary>
        public int Sex
        {
            get { return sex; }
            set { sex = value; }
        }

        /// <summary>
        /// 身份证号码
        /// </summary>
        public string IDNum
        {
            get { return idnum; }
            set { idnum = value; }
        }

        /// <summary>
        /// 学历
        /// </summary>
        public int Academic
        {
            get { return academic; }
            set { academic = value; }
        }

        /// <summary>
        /// 出生年月
        /// </summary>
        public DateTime BirthDate
        {
            get { return birthdate; }
            set { birthdate = value; }
        }

        /// <summary>
        /// 籍贯
        /// </summary>
        public string NativePlace
        {
            get { return nativeplace; }
            set { nativeplace = value; }
        }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string TelNumber
        {
            get { return telnumber; }
            set { telnumber = value; }
        }

        /// <summary>
        /// 移动电话
        /// </summary>
        public string CellPhoneNum
        {
            get { return cellphonenum; }
            set { cellphonenum = value; }
        }

        /// <summary>
        /// 部门
        /// </summary>
        public int DepartCode
        {
            get { return departcode; }
            set { departcode = value; }
        }
        /// <summary>
        /// 入职日期
        /// </summary>
        public DateTime WorkDate
        {
            get { return workdate; }
            set { workdate = value; }
        }

        /// <summary>
        /// 在职状态:1=在职2=离职
        /// </summary>
        public int StaffStatus
        {
            get { return staffstatus; }
            set { staffstatus = value; }
        }

        /// <summary>
        /// 驾照号码
        /// </summary>
        public string LicensesNum
        {
            get { return licensesnum; }
            set { licensesnum = value; }
        }

        /// <summary>
        /// 领取驾照日期
        /// </summary>
        public DateTime GetLicensesNum
        {
            get { return getlicensesnum; }
            set { getlicensesnum = value; }
        }


        /// <summary>
        /// 驾照类型
        /// </summary>
        public string MotorCycleType
        {
            get { return motorcycletype; }
            set { motorcycletype = value; }
        }

        /// <summary>
        /// 驾照年份
        /// </summary>
        public int DriveTimes
        {
            get { return drivetimes; }
            set { drivetimes = value; }
        }

        /// <summary>
        /// 家庭地址
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        #endregion

        /// <summary>
        /// 录入人员信息
        /// </summary>
        /// <returns></returns>
        public int AddNewDriver()
        {
            // Builds 19 parameters in the same order as the index assignments that follow. If this
            // list is reordered or extended, those indexes must change with it. No key is sent
            // here; the only value read back is the first column of the procedure's result.
            SqlParameter[] parameters = {
                                            new SqlParameter("@userid",SqlDbType.Int,4),
                                            new SqlParameter("@username",SqlDbType.NVarChar),
                                            new SqlParameter("@worknum",SqlDbType.NVarChar),
                                            new SqlParameter("@sex",SqlDbType.Int,4),
                                            new SqlParameter("@idnum",SqlDbType.NVarChar),
                                            new SqlParameter("@academic",SqlDbType.Int,4),
                                            new SqlParameter("@birthdate",SqlDbType.SmallDateTime),
                                            new SqlParameter("@nativeplace",SqlDbType.NVarChar),
                                            new SqlParameter("@telnumber",SqlDbType.NVarChar),
                                            new SqlParameter("@cellphonenum",SqlDbType.NVarChar),
                                            new SqlParameter("@departcode",SqlDbType.Int,4),
                                            new SqlParameter("@workdate",SqlDbType.SmallDateTime),
                                            new SqlParameter("@staffstatus",SqlDbType.Int,4),
                                            new SqlParameter("@licensesnum",SqlDbType.NVarChar),
                                            new SqlParameter("@getlicensesnum",SqlDbType.SmallDateTime),
                                            new SqlParameter("@motorcycletype",SqlDbType.NVarChar),
                                            new SqlParameter("@drivetimes",SqlDbType.Int,4),
                                            new SqlParameter("@address",SqlDbType.NVarChar),
                                            new SqlParameter("@remarks",SqlDbType.NVarChar)
                                        };
            // Values come from the private fields, so whatever the properties were last set to is
            // what gets written.
            parameters[0].Value = this.userid;
            parameters[1].Value = this.username;
            parameters[2].Value = this.worknum;
            parameters[3].Value = this.sex;
            parameters[4].Value = this.idnum;
            parameters[5].Value = this.academic;
            parameters[6].Value = this.birthdate;
            parameters[7].Value = this.nativeplace;
            parameters[8].Value = this.telnumber;
            parameters[9].Value = this.cellphonenum;
            parameters[10].Value = this.departcode;
            parameters[11].Value = this.workdate;
            parameters[12].Value = this.staffstatus;
            parameters[13].Value = this.licensesnum;
            parameters[14].Value = this.getlicensesnum;
            parameters[15].Value = this.motorcycletype;
            parameters[16].Value = this.drivetimes;
            parameters[17].Value = this.address;
            parameters[18].Value = this.remarks;

            SqlDataReader dr = null;
            try
            {
                // Runs the AddNewDriver stored procedure and expects it to return at least one
                // row.
                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.StoredProcedure,"AddNewDriver",parameters);
                if (dr.Read())
                {
                    // Convert.ToInt32 accepts int, decimal or numeric-string values, so a first
                    // column of 15 returns 15. A DBNull there throws, which lands in the catch and
                    // returns -1.
                    return Convert.ToInt32(dr.GetValue(0));
                }
                else
                {
                    // When no row comes back the result is also -1, the failure value. In that
                    // case ErrorMessage is not updated, which is the only way to tell it apart
                    // from an exception.
                    return -1;
                }
            }
            catch(Exception ex)
            {
                ErrorMessage = ex.Message;
                return -1;
            }
            finally
            {
                // Closes the reader on every path, including the returns inside try.
                if (dr != null) dr.Close();
            }
        }
        /// <summary>
        /// 获取所有驾驶员
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllVehicleDrivers()
        {
            try
            {
                // Returns whatever the GetAllVehicleDrivers procedure selects. A null result means
                // the call failed and ErrorMessage has been set.
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.StoredProcedure,"GetAllVehicleDrivers");
            }
            catch(Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 通过司机主键编号获取司机信息
        /// </summary>
        /// <param name="id">司机编号</param>
        /// <returns></returns>
        public DataSet GetDriverInfoByDvrID(int id)
        {
            // Builds a display query. Codes become Chinese labels, and dates become text through
            // CONVERT with char(10) and style 20, which keeps only the yyyy-mm-dd part of a value
            // such as yyyy-mm-dd hh:mi:ss. DepartCode is replaced by the department name looked up
            // through oausers. Because of this the result is for showing, and its columns do not
            // match the field types. id is an int, so only digits are appended to the text.
            string sqlstr="SELECT DriverID,UserName,WorkNum,Sex=CASE Sex WHEN 1 THEN '男' WHEN 2 THEN '女' END,IDNum,Academic=CASE Academic WHEN 1 THEN '高中' WHEN 2 THEN '大学' WHEN 3 THEN '研究生' END,CONVERT(char(10), BirthDate, 20) AS BirthDate,NativePlace,TelNumber,CellPhoneNum,(SELECT DepartmentName " +
                           "from oaptDepartment WHERE DepartmentCode=(select deptcode from oausers where oausers.userid=oaVehicleDrivers.userid)) AS DepartCode,CONVERT(char(10), WorkDate, 20) AS WorkDate,StaffStatus=CASE StaffStatus WHEN '1' THEN '在职' WHEN '2' THEN '离职' END," +
                           "LicensesNum,CONVERT(char(10), GetLicensesNum, 20) AS GetLicensesNum,MotorCycleType,DriveTimes,Address,Remarks FROM oaVehicleDrivers WHERE DriverID=" + id;
            DataSet ds = null;
            // Unlike the other methods there is no catch, so database errors propagate to the
            // caller and ErrorMessage is not set.
            try
            {
                ds = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,sqlstr);
                return ds;
            }
            finally
            {
                if (ds != null) ds.Dispose();
            }
        }

        /// <summary>
        /// 通过司机主键查询
        /// </summary>
        public bool GetVehicleDriverByDrvID(int id)
        {
            SqlParameter[] parameters = {
                                            new SqlParameter("@pkid",SqlDbType.Int,4)
                                        };
            parameters[0].Value = id;
            SqlDataReader dr = null;
            try
            {
                // Loads the first returned row by column position 0 to 19. The procedure's select
                // list must therefore keep this order: the key, then the same order as the write
                // parameters.
                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.StoredProcedure,"GetVehicleDriverByDrvID",parameters);
                if (dr.Read())
                {
                    // Convert.ToString turns DBNull into an empty string, but Convert.ToInt32 and
                    // Convert.ToDateTime throw on it. The catch then returns false, and every
                    // field assigned before that column has already been overwritten.
                    this.pkid = Convert.ToInt32(dr.GetValue(0));
                    this.userid = Convert.ToInt32(dr.GetValue(1));
                    this.username = Convert.ToString(dr.GetValue(2));
                    this.worknum = Convert.ToString(dr.GetValue(3));
                    this.sex = Convert.ToInt32(dr.GetValue(4));
                    this.idnum = Convert.ToString(dr.GetValue(5));
                    this.academic = Convert.ToInt32(dr.GetValue(6));
                    this.birthdate=Convert.ToDateTime(dr.GetValue(7));
                    this.nativeplace = Convert.ToString(dr.GetValue(8));
                    this.telnumber = Convert.ToString(dr.GetValue(9));
                    this.cellphonenum = Convert.ToString(dr.GetValue(10));
                    this.departcode = Convert.ToInt32(dr.GetValue(11));
                    this.workdate = Convert.ToDateTime(dr.GetValue(12));
                    this.staffstatus = Convert.ToInt32(dr.GetValue(13));
                    this.licensesnum = Convert.ToString(dr.GetValue(14));
                    this.getlicensesnum = Convert.ToDateTime(dr.GetValue(15));
                    this.motorcycletype = Convert.ToString(dr.GetValue(16));
                    this.drivetimes = Convert.ToInt32(dr.GetValue(17));
                    this.address = Convert.ToString(dr.GetValue(18));
                    this.remarks = Convert.ToString(dr.GetValue(19));
                    return true;
                }
                else return false;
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
        /// 更新司机信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool UpdateVehicleDriverByDrvID(int id)
        {
            // Uses the same layout as AddNewDriver with @pkid in front, so each value index below
            // is one higher than there.
            SqlParameter[] parameters = {
                                            new SqlParameter("@pkid", SqlDbType.Int,4),
                                            new SqlParameter("@userid",SqlDbType.Int,4),
                                            new SqlParameter("@username",SqlDbType.NVarChar),
                                            new SqlParameter("@worknum",SqlDbType.NVarChar),
                                            new SqlParameter("@sex",SqlDbType.Int,4),
                                            new SqlParameter("@idnum",SqlDbType.NVarChar),
                                            new SqlParameter("@academic",SqlDbType.Int,4),
                                            new SqlParameter("@birthdate",SqlDbType.SmallDateTime),
                                            new SqlParameter("@nativeplace",SqlDbType.NVarChar),
                                            new SqlParameter("@telnumber",SqlDbType.NVarChar),
                                            new SqlParameter("@cellphonenum",SqlDbType.NVarChar),
                                            new SqlParameter("@departcode",SqlDbType.Int,4),
                                            new SqlParameter("@workdate",SqlDbType.SmallDateTime),
                                            new SqlParameter("@staffstatus",SqlDbType.Int,4),
                                            new SqlParameter("@licensesnum",SqlDbType.NVarChar),
                                            new SqlParameter("@getlicensesnum",SqlDbType.SmallDateTime),
                                            new SqlParameter("@motorcycletype",SqlDbType.NVarChar),
                                            new SqlParameter("@drivetimes",SqlDbType.Int,4),
                                            new SqlParameter("@address",SqlDbType.NVarChar),
                                            new SqlParameter("@remarks",SqlDbType.NVarChar)
                                        };
            // The row to change is chosen by the id argument; the pkid field is not used here.
            parameters[0].Value = id;
            parameters[1].Value = this.userid;
            parameters[2].Value = this.username;
            parameters[3].Value = this.worknum;
            parameters[4].Value = this.sex;
            parameters[5].Value = this.idnum;
            parameters[6].Value = this.academic;
            parameters[7].Value = this.birthdate;
            parameters[8].Value = this.nativeplace;
            parameters[9].Value = this.telnumber;
            parameters[10].Value = this.cellphonenum;
            parameters[11].Value = this.departcode;
            parameters[12].Value = this.workdate;
            parameters[13].Value = this.staffstatus;
            parameters[14].Value = this.licensesnum;
            parameters[15].Value = this.getlicensesnum;
            parameters[16].Value = this.motorcycletype;
            parameters[17].Value = this.drivetimes;
            parameters[18].Value = this.address;
            parameters[19].Value = this.remarks;
            try
            {
                // Returns true whenever the procedure runs without an exception. The affected-row
                // count is not checked, so an id with no row still gives true.
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"UpdateDriverByDrvID",parameters);
                return true;
            }
            catch(Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 删除选定的司机
        /// </summary>
        /// <param name="IDS"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public bool DelDriverByIDS(string[] IDS, out int n)
        {
            // One parameter object is reused for every call; only its Value changes for each id.
            SqlParameter[] parameters = { 
                                            new SqlParameter("@pkid",SqlDbType.Int,4)
                                        };
            // n counts the deletions that ran. For {"3","x","5"}, the call for 3 runs,
            // Convert.ToInt32("x") throws, n stays 1 and the method returns false without trying
            // 5. Deletions already made are not undone. A null array throws at the foreach and
            // returns false with n at 0.
            n = 0;
            try
            {
                foreach (string id in IDS)
                {
                    parameters[0].Value = Convert.ToInt32(id);
                    SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.StoredProcedure, "DelDriverByIDS",parameters);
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
