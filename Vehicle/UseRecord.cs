/*
 * Holds one vehicle-use request as mutable fields and moves it to and from the oaVehicleUseRecord
 * table through SqlHelper, using SystemConfig.ConnectionString. Inserts and deletes go through
 * stored procedures, while the reads and the update run SQL text. GetUseRecordByUrcID fills the
 * fields from one row, so an edit is that call, then property changes, then UpdateUseRecordByUrcID
 * with the same id. Failures are reported by a false or null result, and most methods also store
 * the exception message in ErrorMessage; GetRecordInfoByUrcID instead lets exceptions reach the
 * caller.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Vehicle
{
	/// <summary>
	/// 用车申请资料
	/// </summary>
	public class UseRecord
	{
		/// <summary>
		/// Only catch blocks write this, and success never clears it, so it can still hold the
		/// message from an earlier failed call.
		/// </summary>
		public string ErrorMessage;
		private int pkid;			//用车ID
		/// <summary>
		/// Integer code; GetRecordInfoByUrcID shows 1 and 2 as labels and any other value as NULL,
		/// because its CASE has no ELSE.
		/// </summary>
		private int drivetype;		//用车类型
		private int usedeptcode;	//用车部门
		private int vehicleid;		//车辆ID
		private int userid;			//申请人
		private int userid2nd;		//备用申请人
        private int driverid;        //驾驶员
        private int driverid2nd;     //备用驾驶员
        private string vehiclelicenses; //车辆牌照
		private string destination;	//目的地
		private string reason;		//使用原因
		private string remarks;		//备注
		/// <summary>
		/// If never set, both dates stay DateTime.MinValue, which lies below the SmallDateTime
		/// range that starts at 1900-01-01, so the insert and update then fail and return false.
		/// </summary>
		private DateTime begindate; //出发时间
		private DateTime enddate;	//返回时间
		private string kmnumber;	//公里数
		private string expensecosts;//费用


		public int PKID
		{
			get{ return pkid;}
			set{ pkid = value;}
		}

		public string VehicleLicenses
		{
			get{ return vehiclelicenses;}
			set{ vehiclelicenses = value;}
		}

		public string Destination
		{
			get{ return destination;}
			set{ destination = value;}
		}

		public DateTime BeginDate
		{
			get{ return begindate;}
			set{ begindate = value;}
		}

		public DateTime EndDate
		{
			get{ return enddate;}
			set{ enddate = value;}
		}

		public int DriveType
		{
			get{ return drivetype;}
			set{ drivetype = value;}
		}

		public int UseDeptCode
		{
			get{ return usedeptcode;}
			set{ usedeptcode = value;}
		}

		public int VehicleID
		{
			get{ return vehicleid;}
			set{ vehicleid = value;}
		}

		public int UserID
		{
			get{ return userid;}
			set{ userid = value;}
		}

		public int UserID2nd
		{
			get{ return userid2nd;}
			set{ userid2nd = value;}
		}
        public int DriverID
        {
            get { return driverid; }
            set { driverid = value; }
        }
        public int DriverID2nd
        {
            get { return driverid2nd; }
            set { driverid2nd = value; }
        }

		public string Reason
		{
			get{ return reason;}
			set{ reason = value;}
		}

		public string KMNumber
		{
			get{ return kmnumber;}
			set{ kmnumber = value;}
		}

		public string ExpenseCosts
		{
			get{ return expensecosts;}
			set{ expensecosts = value;}
		}

		public string Remarks
		{
			get{ return remarks;}
			set{ remarks = value;}
		}

		public bool AddNewVehicleUseRecord()
		{
			// Every field except pkid goes to the AddNewVehicleUseRecord procedure, so the key is
			// left to the database; the index assignments below must follow this array's order.
			SqlParameter[] sps = new SqlParameter[]
								 {
									 new SqlParameter("@vehiclelicenses",SqlDbType.NVarChar),
									 new SqlParameter("@destination",SqlDbType.NVarChar),
									 new SqlParameter("@begindate",SqlDbType.SmallDateTime),
									 new SqlParameter("@enddate",SqlDbType.SmallDateTime),
									 new SqlParameter("@drivetype",SqlDbType.Int),
									 new SqlParameter("@usedeptcode",SqlDbType.Int),
									 new SqlParameter("@vehicleid",SqlDbType.Int),
									 new SqlParameter("@userid",SqlDbType.Int),
									 new SqlParameter("@userid2nd",SqlDbType.Int),
									 new SqlParameter("@driverid",SqlDbType.Int),
									 new SqlParameter("@driverid2nd",SqlDbType.Int),
									 new SqlParameter("@reason",SqlDbType.NVarChar),
									 new SqlParameter("@kmnumber",SqlDbType.NVarChar),
									 new SqlParameter("@expensecosts",SqlDbType.NVarChar),
									 new SqlParameter("@remarks",SqlDbType.NVarChar)
								 };
			// String fields are passed as they are here, without the null-to-empty replacement
			// done in UpdateUseRecordByUrcID.
			sps[0].Value  = vehiclelicenses;
			sps[1].Value  = destination;
			sps[2].Value  = begindate;
			sps[3].Value  = enddate;
			sps[4].Value  = drivetype;
			sps[5].Value  = usedeptcode;
			sps[6].Value  = vehicleid;
			sps[7].Value  = userid;
			sps[8].Value  = userid2nd;
			sps[9].Value  = driverid;
			sps[10].Value = driverid2nd;
			sps[11].Value = reason;
			sps[12].Value = kmnumber;
			sps[13].Value = expensecosts;
			sps[14].Value = remarks;

			try
			{
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"AddNewVehicleUseRecord",sps);
				return true;
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
                return false;
			}
		}

		//读取所有用车记录
		public DataSet GetUseRecords()
		{
			// Rows come highest PKID first, with DriveType, VehicleID and UserID kept as raw
			// numbers; UseDeptCode, UserID2nd and the driver columns are not selected. Any
			// exception sets ErrorMessage and returns null.
			string sql = "SELECT PKID,VehicleLicenses,Destination,BeginDate,EndDate,DriveType,VehicleID,UserID,Reason,KMNumber,ExpenseCosts,Remarks FROM oaVehicleUseRecord ORDER BY PKID DESC";
			try
			{
				return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,sql);
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				return null;
			}
		}

		//根据当前ID读取记录信息
		public DataSet GetRecordInfoByUrcID(int id)
		{
			// Builds a display row: style 20 into char(10) cuts each date to yyyy-mm-dd, DriveType
			// becomes a label, and the UseDeptCode and UserID columns are replaced, under their
			// own names, by the applicant's department name and true name looked up through
			// oausers. The department therefore follows the applicant's user record, not the
			// stored UseDeptCode value.
			string sqlc = "select PKID,VehicleLicenses,Destination,"+
				"CONVERT(char(10), BeginDate, 20) AS BeginDate,"+
                "CONVERT(char(10), EndDate, 20) AS EndDate," +
				"DriveType=CASE DriveType WHEN 1 THEN '公用' WHEN 2 THEN '私用' END,"+
				"(select departmentname from oaptdepartment where departmentcode=(select deptcode from oausers where oausers.userid=oaVehicleUseRecord.UserID)) AS UseDeptCode,"+
				"VehicleID,"+
				"(select truename from oausers where userid=oaVehicleUseRecord.UserID) AS UserID,"+
				"Reason,KMNumber,ExpenseCosts,Remarks " +
				"FROM oaVehicleUseRecord WHERE PKID=" + id;
			// There is no try here, so a database error propagates and ErrorMessage is left
			// unchanged.
			return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,sqlc);
		}

		//根据ID读取记录信息
		public bool GetUseRecordByUrcID(int id)
		{
			// The column order fixes the reader indices below, with DriverID2nd selected last at
			// index 15, after Remarks; only the first row returned is read.
			string sql = "SELECT PKID,"+
				"Vehiclelicenses,"+
				"Destination,"+
				"BeginDate,"+
				"EndDate,"+
				"DriveType,"+
				"UseDeptCode,"+
				"VehicleID,"+
				"UserID,"+
				"UserID2nd,"+
                "DriverID,"+
				"Reason," +
                "KMNumber,"+
				"ExpenseCosts," +
				"Remarks," +
				"DriverID2nd " +
				"FROM oaVehicleUseRecord WHERE PKID=" + id + " ORDER BY PKID DESC";

			SqlDataReader reader = null;
			try
			{
				reader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,sql);

				// With no row the result is false and the fields keep their values; a found row
				// overwrites every field, including pkid.
				if(reader.Read())
				{
					// Convert.ToString turns a NULL into an empty string, but Convert.ToInt32 and
					// Convert.ToDateTime throw on NULL, which the catch turns into false.
					pkid            = Convert.ToInt32(reader.GetValue(0));
					vehiclelicenses = Convert.ToString(reader.GetValue(1));
					destination     = Convert.ToString(reader.GetValue(2));
					begindate       = Convert.ToDateTime(reader.GetValue(3));
					enddate         = Convert.ToDateTime(reader.GetValue(4));
					drivetype       = Convert.ToInt32(reader.GetValue(5));
					usedeptcode     = Convert.ToInt32(reader.GetValue(6));
					vehicleid       = Convert.ToInt32(reader.GetValue(7));
					userid          = Convert.ToInt32(reader.GetValue(8));
					userid2nd       = Convert.ToInt32(reader.GetValue(9));
					// This column alone is read with GetInt32, which throws on NULL or a non-int
					// column type instead of converting; the method then returns false with the
					// fields before index 10 already overwritten.
					driverid        = reader.GetInt32(10);
					reason          = Convert.ToString(reader.GetValue(11));
					kmnumber        = Convert.ToString(reader.GetValue(12));
					expensecosts    = Convert.ToString(reader.GetValue(13));
					remarks         = Convert.ToString(reader.GetValue(14));
					driverid2nd     = Convert.ToInt32(reader.GetValue(15));
				
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception)
			{
				// ErrorMessage is not set here, so a read error and a missing row both give just
				// false.
				return false;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		//根据用车ID更新用车信息
		public bool UpdateUseRecordByUrcID(int id)
		{
			string sqlc = "";
			sqlc += "UPDATE oaVehicleUseRecord SET VehicleLicenses=@vehiclelicenses,";
			sqlc += "Destination=@destination,";
			sqlc += "BeginDate=@begindate,";
			sqlc += "EndDate=@enddate,";
			sqlc += "DriveType=@drivetype,";
			sqlc += "UseDeptCode=@usedeptcode,";
			sqlc += "VehicleID=@vehicleid,";
			sqlc += "UserID=@userid,";
			sqlc += "UserID2nd=@userid2nd,";
			sqlc += "DriverID=@driverid,";
			sqlc += "DriverID2nd=@driverid2nd,";
			sqlc += "Reason=@reason,";
			sqlc += "KMNumber=@kmnumber,";
			sqlc += "ExpenseCosts=@expensecosts,";
			sqlc += "Remarks=@remarks ";
			sqlc += "WHERE PKID=@pkid";
			// The array order differs from the SQL text, with @pkid, @driverid and @driverid2nd
			// last. SqlClient binds text-command parameters by name, so only the index assignments
			// below must line up with this array.
			SqlParameter[] sps = new SqlParameter[]
								 {
									 new SqlParameter("@vehiclelicenses",SqlDbType.NVarChar),
									 new SqlParameter("@destination",SqlDbType.NVarChar),
									 new SqlParameter("@begindate",SqlDbType.SmallDateTime),
									 new SqlParameter("@enddate",SqlDbType.SmallDateTime),
									 new SqlParameter("@drivetype",SqlDbType.Int),
									 new SqlParameter("@usedeptcode",SqlDbType.Int),
									 new SqlParameter("@vehicleid",SqlDbType.Int),
									 new SqlParameter("@userid",SqlDbType.Int),
									 new SqlParameter("@userid2nd",SqlDbType.Int),
									 new SqlParameter("@reason",SqlDbType.NVarChar),
									 new SqlParameter("@kmnumber",SqlDbType.NVarChar),
									 new SqlParameter("@expensecosts",SqlDbType.NVarChar),
									 new SqlParameter("@remarks",SqlDbType.NVarChar),
									 new SqlParameter("@pkid",SqlDbType.Int),
									 new SqlParameter("@driverid",SqlDbType.Int),
									 new SqlParameter("@driverid2nd",SqlDbType.Int)
								 };
			// Null strings are sent as empty strings, so every named parameter carries a value.
			sps[0].Value  = vehiclelicenses ?? "";
			sps[1].Value  = destination ?? "";
			sps[2].Value  = begindate;
			sps[3].Value  = enddate;
			sps[4].Value  = drivetype;
			sps[5].Value  = usedeptcode;
			sps[6].Value  = vehicleid;
			sps[7].Value  = userid;
			sps[8].Value  = userid2nd;
			sps[9].Value  = reason ?? "";
			sps[10].Value = kmnumber ?? "";
			sps[11].Value = expensecosts ?? "";
			sps[12].Value = remarks ?? "";
			// The row key comes from the argument, not the pkid field, so fields loaded for one id
			// can be written to another.
			sps[13].Value = id;
			sps[14].Value = driverid;
			sps[15].Value = driverid2nd;
			try
			{
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.Text,sqlc,sps);
				return true;
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
                return false;
			}
		}

		//根据多个ID删除用车信息
		public bool DelUseRecordByUrcIDS(string[] IDS,out int n)
		{
			SqlParameter[] sps = new SqlParameter[]
								 {
									 new SqlParameter("@pkid",SqlDbType.Int)
								 };
			// n counts completed deletions. With IDS {"3","x","5"}, row 3 is deleted, "x" makes
			// Convert.ToInt32 throw, and the result is false with n = 1 and row 5 never tried;
			// deletions already made are not undone here.
			n = 0;
			try
			{
				// An empty array returns true with n = 0, and a null array throws inside the try
				// and returns false. A null element converts to 0 and is sent as PKID 0.
				foreach(string s in IDS)
				{
					sps[0].Value = Convert.ToInt32(s);
					SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"DelUseRecordByUrcID",sps);
					n++;
				}
				return true;
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				return false;
			}
		}
	}
}
