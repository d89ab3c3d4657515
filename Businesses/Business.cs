/*
 * Maps one customer record between SQL Server stored procedures and an object whose properties
 * hold each column, and also offers lookup lists and searches. To save, callers fill the
 * properties and call AddNewBusiness or ModiBusinessByBusID. GetBusinessesByID loads one row back
 * into the same fields, so one instance can be loaded, edited through its properties and saved
 * again. Each database method runs a named procedure through SqlHelper with
 * SystemConfig.ConnectionString. Any exception becomes a false or null result, with its message
 * left in _error. The list, lookup and search methods return DataSets and leave the instance
 * fields alone.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Role;


namespace ZenviVia.Businesses
{
    /// <summary>
    /// An instance is both the record and its gateway: writes read the private fields, and loading
    /// overwrites them, so state from one call carries into the next.
    /// </summary>
    public class Business
    {
        /// <summary>
        /// Procedure names passed as command text with CommandType.StoredProcedure; each constant
        /// is used by exactly one method below.
        /// </summary>
        private const string GET_BUSINESSES_BY_USERID = "GetBusinessesByUserID";           //pro
        private const string UPDATE_BUSINESS_BY_BUSID = "UpdateBusinessByBusID";           //pro
        private const string DEL_BUSINESS_BY_BUSID = "DelBusinessByBusID";                 //pro
        private const string GET_LST_CUSTOMERTYPE = "GetLstCustomerType";                  //pro
        private const string GET_LST_CUSTOMER_CLASS = "GetLstCustomerClass";               //pro
        private const string GET_LST_CLUESORIGIN = "GetLstCluesOrigin";                    //pro
        private const string GET_LST_PERSONSCALE = "GetLstPersonScale";                    //pro
        private const string GET_LST_CUSTOMER_STATUS = "GetLstCustomerStatus";             //pro
        private const string GET_BUSINESSES_BY_TITLESEARCH = "GetBusinessesByTitleSearch"; //pro
        private const string GET_BUSINESSES_BY_DATESEARCH = "GetBusinessesByDateSearch";   //pro
        private const string ADD_NEW_BUSINESS = "AddNewBusiness";                          //pro
        private const string GET_BUSINESSES_BY_BUSID = "GetBusinessesByBusID";             //pro

        private const string BUSINESSID = "@BusinessID";
        private const string CUSTOMERNAME = "@customername";
        private const string SERIALNUMBER = "@serialnumber";
        private const string BUSINESSINDUSTRY = "@businessindustry";
        private const string PERSONSCALE = "@personscale";
        private const string CLUESORIGIN = "@cluesorigin";
        private const string CUSTOMERSTATUS = "@customerstatus";
        private const string CUSTOMERCLASS = "@customerclass";
        private const string ARCHIVEDATE = "@archivedate";
        private const string CREDITCLASS = "@creditclass";
        private const string COUNTRYREGION = "@countryregion";
        private const string PROVINCE = "@province";
        private const string CITY = "@city";
        private const string TEL = "@tel";
        private const string FAX = "@fax";
        private const string EMAIL = "@email";
        private const string _URL = "@url";
        private const string POSTCODE = "@postcode";
        private const string ADDRESS = "@address";
        private const string REMARKS = "@remarks";
        private const string USERID = "@userid";
        private const string BUSID = "@BusID";


        #region 属性
        /// <summary>
        /// Set only by GetBusinessesByID; AddNewBusiness never sends it, and ModiBusinessByBusID
        /// sends its id argument instead.
        /// </summary>
        private int businessid;
        public int BusinessID
        {
            get { return businessid; }
            set { businessid = value; }
        }
        /// <summary>
        /// Integer fields start at 0 on a new instance, so any not assigned before AddNewBusiness
        /// or ModiBusinessByBusID is written as 0.
        /// </summary>
        private int personscale;
        private int cluesorigin;
        private int customerstatus;
        private int customerclass;
        private int creditclass;
        /// <summary>
        /// Sent only by AddNewBusiness; the update does not pass it, and the list and search
        /// methods take the user id as an argument instead.
        /// </summary>
        private int userid;

        private string customername;
        public string CustomerName
        {
            get { return customername; }
            set { customername = value; }
        }
        private string serialnumber;
        public string SerialNumber
        {
            get { return serialnumber; }
            set { serialnumber = value; }
        }
        private string businessindustry;
        public string BusinessIndustry
        {
            get { return businessindustry; }
            set { businessindustry = value; }
        }
        public int PersonScale
        {
            get { return personscale; }
            set { personscale = value; }
        }
        public int CluesOrigin
        {
            get { return cluesorigin; }
            set { cluesorigin = value; }
        }
        public int CustomerStatus
        {
            get { return customerstatus; }
            set { customerstatus = value; }
        }
        public int CustomerClass
        {
            get { return customerclass; }
            set { customerclass = value; }
        }
        /// <summary>
        /// Kept as text and sent as NVarChar, so no date parsing or format check happens here; the
        /// date search builds its own text value to compare against.
        /// </summary>
        private string archivedate;
        public string ArchiveDate
        {
            get { return archivedate; }
            set { archivedate = value; }
        }
        public int CreditClass
        {
            get { return creditclass; }
            set { creditclass = value; }
        }
        private string countryregion;
        public string CountryRegion
        {
            get { return countryregion; }
            set { countryregion = value; }
        }
        private string province;
        public string Province
        {
            get { return province; }
            set { province = value; }
        }
        private string city;
        public string City
        {
            get { return city; }
            set { city = value; }
        }
        private string tel;
        public string Tel
        {
            get { return tel; }
            set { tel = value; }
        }
        private string fax;
        public string Fax
        {
            get { return fax; }
            set { fax = value; }
        }
        private string email;
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        private string url;
        public string URL
        {
            get { return url; }
            set { url = value; }
        }
        private string postcode;
        public string PostCode
        {
            get { return postcode; }
            set { postcode = value; }
        }
        private string address;
        public string Address
        {
            get { return address; }
            set { address = value; }
        }
        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public int UserID
        {
            get { return userid; }
            set { userid = value; }
        }
        #endregion

        #region 方法

        /// <summary>
        /// Holds the message of the most recent failure from any method. It is only written on
        /// failure, so read it right after a call returns false or null.
        /// </summary>
        public string _error = "";

        /// <summary>
        /// 新增客户
        /// </summary>
        public bool AddNewBusiness()
        {
            // The twenty parameters are filled by position below, so this order and the index
            // assignments must change together. Reordering one without the other sends values
            // under the wrong names.
            SqlParameter[] paramArr = new SqlParameter[]
			{
				new SqlParameter(CUSTOMERNAME, SqlDbType.NVarChar),			//客户名称
				new SqlParameter(SERIALNUMBER, SqlDbType.NVarChar),			//登记编号
				new SqlParameter(BUSINESSINDUSTRY, SqlDbType.NVarChar),    	//经营行业
				new SqlParameter(PERSONSCALE, SqlDbType.Int),				//公司规模
				new SqlParameter(CLUESORIGIN, SqlDbType.Int),				//线索来源
				new SqlParameter(CUSTOMERSTATUS, SqlDbType.Int),			//客户状态
				new SqlParameter(CUSTOMERCLASS, SqlDbType.Int),				//客户类型
				new SqlParameter(ARCHIVEDATE, SqlDbType.NVarChar),			//归档日期
				new SqlParameter(CREDITCLASS, SqlDbType.Int),				//信用等级
				new SqlParameter(COUNTRYREGION, SqlDbType.NVarChar),		//国家地区
				new SqlParameter(PROVINCE, SqlDbType.NVarChar),				//省份
				new SqlParameter(CITY, SqlDbType.NVarChar),					//城市
				new SqlParameter(TEL, SqlDbType.NVarChar),					//电话
				new SqlParameter(FAX, SqlDbType.NVarChar),					//传真
				new SqlParameter(EMAIL, SqlDbType.NVarChar),				//邮箱
				new SqlParameter(_URL, SqlDbType.NVarChar),					//URL
				new SqlParameter(POSTCODE, SqlDbType.NVarChar),				//邮编
				new SqlParameter(ADDRESS, SqlDbType.NVarChar),				//地址
				new SqlParameter(REMARKS, SqlDbType.NVarChar),				//备注
				new SqlParameter(USERID, SqlDbType.Int)						//用户ID
			};
            // String fields never assigned are null. A SqlParameter whose Value is null is treated
            // as not supplied, not as SQL NULL, so the procedure gets its default or rejects the
            // call.
            paramArr[0].Value = this.customername;
            paramArr[1].Value = this.serialnumber;
            paramArr[2].Value = this.businessindustry;
            paramArr[3].Value = this.personscale;
            paramArr[4].Value = this.cluesorigin;
            paramArr[5].Value = this.customerstatus;
            paramArr[6].Value = this.customerclass;
            paramArr[7].Value = this.archivedate;
            paramArr[8].Value = this.creditclass;
            paramArr[9].Value = this.countryregion;
            paramArr[10].Value = this.province;
            paramArr[11].Value = this.city;
            paramArr[12].Value = this.tel;
            paramArr[13].Value = this.fax;
            paramArr[14].Value = this.email;
            paramArr[15].Value = this.url;
            paramArr[16].Value = this.postcode;
            paramArr[17].Value = this.address;
            paramArr[18].Value = this.remarks;
            paramArr[19].Value = this.userid;
            try
            {
                // The affected-row count is not used: true means only that no exception was
                // raised.
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.StoredProcedure, Business.ADD_NEW_BUSINESS, paramArr);
                return true;
            }
            catch (System.Exception ex)
            {
                // Connection, procedure and conversion errors all end here; the caller sees only
                // false and the text in _error.
                _error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 根据用户id获取客户列表
        /// </summary>
        public DataSet GetBusinesses(int u_id)
        {
            // Lists the customers for the given user id; it reads nothing from the instance
            // fields.
            SqlParameter[] paramArr = new SqlParameter[]{
                new SqlParameter(USERID,SqlDbType.Int)
            };
            paramArr[0].Value = u_id;
            try
            {
                // The DataSet's tables and columns are whatever the procedure returns; callers
                // must handle null, which stands for any failure.
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure, Business.GET_BUSINESSES_BY_USERID, paramArr);
            }
            catch (System.Exception ex)
            {
                _error = ex.Message;
                // A null result cannot be told apart by cause; _error holds the message.
                return null;
            }
        }

        /// <summary>
        /// 根据客户id获取客户信息
        /// </summary>
        public bool GetBusinessesByID(int id, int u_id)
        {
            // Both the record key and the user id are sent, so the procedure can return the row
            // only for that user.
            SqlParameter[] paramArr = new SqlParameter[]{
                    new SqlParameter(BUSID,SqlDbType.Int),
                    new SqlParameter(USERID,SqlDbType.Int)
                };
            paramArr[0].Value = id;
            paramArr[1].Value = u_id;
            // Declared outside the try so the finally block can close it; it stays null if
            // ExecuteReader throws.
            SqlDataReader reader = null;
            try
            {
                reader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.StoredProcedure,
                    Business.GET_BUSINESSES_BY_BUSID, paramArr);
                // Only the first row is read. When none comes back, the method returns false
                // without touching _error or the fields, which keep their earlier values.
                if (reader.Read())
                {
                    // Columns are read by ordinal 0 to 20, so the procedure's column order must
                    // match these 21 assignments exactly.
                    businessid = Convert.ToInt32(reader.GetValue(0));
                    customername = Convert.ToString(reader.GetValue(1));
                    serialnumber = Convert.ToString(reader.GetValue(2));
                    businessindustry = Convert.ToString(reader.GetValue(3));
                    // Convert.ToInt32 throws on DBNull. If column 4 is NULL, businessid through
                    // businessindustry have already been overwritten, the rest keep old values,
                    // and the method returns false with the message in _error.
                    personscale = Convert.ToInt32(reader.GetValue(4));
                    cluesorigin = Convert.ToInt32(reader.GetValue(5));
                    customerstatus = Convert.ToInt32(reader.GetValue(6));
                    customerclass = Convert.ToInt32(reader.GetValue(7));
                    // Convert.ToString turns DBNull into an empty string, so NULL text columns
                    // load as "" rather than null.
                    archivedate = Convert.ToString(reader.GetValue(8));
                    creditclass = Convert.ToInt32(reader.GetValue(9));
                    countryregion = Convert.ToString(reader.GetValue(10));
                    province = Convert.ToString(reader.GetValue(11));
                    city = Convert.ToString(reader.GetValue(12));
                    tel = Convert.ToString(reader.GetValue(13));
                    fax = Convert.ToString(reader.GetValue(14));
                    email = Convert.ToString(reader.GetValue(15));
                    url = Convert.ToString(reader.GetValue(16));
                    postcode = Convert.ToString(reader.GetValue(17));
                    address = Convert.ToString(reader.GetValue(18));
                    remarks = Convert.ToString(reader.GetValue(19));
                    // Overwrites userid with the row's owner; a later AddNewBusiness on this
                    // instance would send that value.
                    userid = Convert.ToInt32(reader.GetValue(20));
                    // Returning from inside the try still runs the finally block, so the reader is
                    // closed on this path too.
                    return true;
                }
                else
                    return false;
            }
            catch (System.Exception ex)
            {
                // Read and conversion errors end here; fields assigned before the failing column
                // keep their new values.
                _error = ex.Message;
                return false;
            }
            finally
            {
                // Runs on every path, including the early returns and the catch, so the reader is
                // closed once it was opened.
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// 根据ID修改
        /// </summary>
        public bool ModiBusinessByBusID(int id)
        {
            // Same layout as the insert array but with the key first and no user id: each shared
            // field sits one index later here.
            SqlParameter[] paramArr = new SqlParameter[]
			{
				new SqlParameter(BUSINESSID, SqlDbType.Int),				//客户ID
				new SqlParameter(CUSTOMERNAME, SqlDbType.NVarChar),			//客户名称
				new SqlParameter(SERIALNUMBER, SqlDbType.NVarChar),			//登记编号
				new SqlParameter(BUSINESSINDUSTRY, SqlDbType.NVarChar),    	//经营行业
				new SqlParameter(PERSONSCALE, SqlDbType.Int),				//公司规模
				new SqlParameter(CLUESORIGIN, SqlDbType.Int),				//线索来源
				new SqlParameter(CUSTOMERSTATUS, SqlDbType.Int),			//客户状态
				new SqlParameter(CUSTOMERCLASS, SqlDbType.Int),				//客户类型
				new SqlParameter(ARCHIVEDATE, SqlDbType.NVarChar),			//归档日期
				new SqlParameter(CREDITCLASS, SqlDbType.Int),				//信用等级
				new SqlParameter(COUNTRYREGION, SqlDbType.NVarChar),		//国家地区
				new SqlParameter(PROVINCE, SqlDbType.NVarChar),				//省份
				new SqlParameter(CITY, SqlDbType.NVarChar),					//城市
				new SqlParameter(TEL, SqlDbType.NVarChar),					//电话
				new SqlParameter(FAX, SqlDbType.NVarChar),					//传真
				new SqlParameter(EMAIL, SqlDbType.NVarChar),				//邮箱
				new SqlParameter(_URL, SqlDbType.NVarChar),					//URL
				new SqlParameter(POSTCODE, SqlDbType.NVarChar),				//邮编
				new SqlParameter(ADDRESS, SqlDbType.NVarChar),				//地址
				new SqlParameter(REMARKS, SqlDbType.NVarChar)				//备注
			};
            // The key comes from the argument, not from businessid, so a loaded record can be
            // saved under a different id.
            paramArr[0].Value = id;
            paramArr[1].Value = this.customername;
            paramArr[2].Value = this.serialnumber;
            paramArr[3].Value = this.businessindustry;
            paramArr[4].Value = this.personscale;
            paramArr[5].Value = this.cluesorigin;
            paramArr[6].Value = this.customerstatus;
            paramArr[7].Value = this.customerclass;
            paramArr[8].Value = this.archivedate;
            paramArr[9].Value = this.creditclass;
            paramArr[10].Value = this.countryregion;
            paramArr[11].Value = this.province;
            paramArr[12].Value = this.city;
            paramArr[13].Value = this.tel;
            paramArr[14].Value = this.fax;
            paramArr[15].Value = this.email;
            paramArr[16].Value = this.url;
            paramArr[17].Value = this.postcode;
            paramArr[18].Value = this.address;
            // All nineteen data fields are sent, so any not loaded or assigned overwrite the
            // stored values with 0 or with an unsupplied null.
            paramArr[19].Value = this.remarks;
            try
            {
                // The row count is not checked, so an id matching no row still returns true unless
                // the procedure raises an error.
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.StoredProcedure, Business.UPDATE_BUSINESS_BY_BUSID, paramArr);
                return true;
            }
            catch (System.Exception ex)
            {
                _error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 删除客户
        /// </summary>
        public bool DelBusinessByBusID(int id)
        {
            // Only the key is sent; neither the user id nor any instance field takes part in the
            // delete.
            SqlParameter[] paramArr = new SqlParameter[]{
                    new SqlParameter(BUSID,SqlDbType.Int)
            };
            paramArr[0].Value = id;
            try
            {
                // As with the update, true means no exception, not that a row was removed.
                SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.StoredProcedure,
                    Business.DEL_BUSINESS_BY_BUSID, paramArr);
                return true;
            }
            catch (System.Exception ex)
            {
                _error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 客户类型
        /// </summary>
        public DataSet GetLstCustomerType()
        {
            // Each lookup method takes no parameters and returns the procedure's result as is; the
            // columns are set by the procedure.
            try
            {
                // Uses the SqlHelper overload without a parameter array, since these procedures
                // take no inputs.
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure,
                    Business.GET_LST_CUSTOMERTYPE);
            }
            catch (System.Exception ex)
            {
                _error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 客户分类
        /// </summary>
        public DataSet GetLstCustomerClass()
        {
            // Same pattern as GetLstCustomerType, against the customer class procedure.
            try
            {
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure,
                    Business.GET_LST_CUSTOMER_CLASS);
            }
            catch (System.Exception ex)
            {
                _error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 信息来源
        /// </summary>
        public DataSet GetLstCluesOrigin()
        {
            // Same pattern, returning the list for the clues origin procedure.
            try
            {
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure,
                    Business.GET_LST_CLUESORIGIN);
            }
            catch (System.Exception ex)
            {
                _error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 公司规模
        /// </summary>
        public DataSet GetLstPersonScale()
        {
            // Same pattern, returning the list for the person scale procedure.
            try
            {
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure,
                    Business.GET_LST_PERSONSCALE);
            }
            catch (System.Exception ex)
            {
                _error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 客户状态
        /// </summary>
        public DataSet GetLstCustomerStatus()
        {
            // Same pattern, returning the list for the customer status procedure.
            try
            {
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure,
                    Business.GET_LST_CUSTOMER_STATUS);
            }
            catch (System.Exception ex)
            {
                _error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 根据客户标题搜索信息
        /// </summary>
        public DataSet GetBusinessesBySearch(string customername, int u_id)
        {
            // The customername argument hides the field of the same name, so this search sends the
            // argument and leaves the instance's customername untouched.
            SqlParameter[] paramArr = new SqlParameter[]{
                    new SqlParameter(CUSTOMERNAME,SqlDbType.NVarChar),
                    new SqlParameter(USERID,SqlDbType.Int)
                };
            // Sent as given; any wildcard or partial matching is up to the procedure, and a null
            // argument becomes an unsupplied parameter.
            paramArr[0].Value = customername;
            paramArr[1].Value = u_id;
            try
            {
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure, Business.GET_BUSINESSES_BY_TITLESEARCH, paramArr);
            }
            catch (System.Exception ex)
            {
                _error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 根据年 月 日 搜索信息
        /// </summary>
        public DataSet GetBusinessesBySearch(string year, string month, string day, int u_id)
        {
            // Reuses the @archivedate name, so the procedure compares against the stored text
            // archive date.
            SqlParameter[] paramArr = new SqlParameter[]{
                    new SqlParameter(ARCHIVEDATE,SqlDbType.NVarChar),
                    new SqlParameter(USERID,SqlDbType.Int)
                };
            // Parts are joined with no padding: month "5" and day "7" give a value ending "-5-7",
            // not "-05-07". Matching therefore depends on how the stored text was written.
            paramArr[0].Value = year + "-" + month + "-" + day;
            paramArr[1].Value = u_id;
            try
            {
                // Returns null on failure like the other searches; the instance fields are not
                // read or changed.
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure, Business.GET_BUSINESSES_BY_DATESEARCH, paramArr);
            }
            catch (System.Exception ex)
            {
                _error = ex.Message;
                return null;
            }
        }

        #endregion
    }
}
