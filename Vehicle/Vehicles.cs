/*
 * Holds one vehicle's data as mutable fields and persists it to the oaVehicles table through
 * SqlHelper, using SystemConfig.ConnectionString. Insert, single load, update and delete call
 * stored procedures whose parameters or result columns the code matches by index. The two list
 * queries run SQL text that turns codes into labels and user or department names. An edit is
 * GetVehicleByVhcID to fill the fields, then property changes, then UpdateVehicleByVhcID with the
 * id. Most methods return false and set ErrorMessage on failure, but the two DataSet queries let
 * exceptions reach the caller.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Vehicle
{
	/// <summary>
	/// 车辆资料
	/// </summary>
	public class Vehicles
	{
		/// <summary>
		/// Only catch blocks set this, and it is never cleared, so it may describe an earlier call.
		/// </summary>
		public string ErrorMessage;
		private int pkid;				//车辆ID
		/// <summary>
		/// Integer code; the list queries show 1 to 6 as labels and any other value as NULL,
		/// because their CASE has no ELSE.
		/// </summary>
		private int vehicletype;		//车辆类型
		private int sitsnum;			//座位数量
		private int vehicledriver;		//车辆负责人
		private int subordinatedepart;	//所属部门
		/// <summary>
		/// Held as an integer and passed through unchanged by every method.
		/// </summary>
		private int vehiclepicture;		//车辆照片
		private string vehiclelicenses; //车辆牌照
		private string vehiclebrand;	//车辆品牌
		private string vehiclemodel;	//车辆型号
		private string vehicleengine;	//引擎号
		private string vehiclechassis;  //车架号
		private string vehiclecolor;	//车辆颜色
		private string remarks;			//备注
		/// <summary>
		/// Both dates stay DateTime.MinValue if unset, which is below the SmallDateTime range that
		/// starts at 1900-01-01, so the insert and update then fail and return false.
		/// </summary>
		private DateTime producedate;   //出厂日期
		private DateTime purchasedate;	//购置日期
		/// <summary>
		/// Cost and capacity are kept as text and sent as NVarChar, so this class enforces no
		/// numeric format.
		/// </summary>
		private string costs;			//成本价
		private string vehiclecapacity; //车辆排量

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

		public string VehicleBrand
		{
			get{ return vehiclebrand;}
			set{ vehiclebrand = value;}
		}

		public string VehicleModel
		{
			get{ return vehiclemodel;}
			set{ vehiclemodel = value;}
		}

		public int VehicleType
		{
			get{ return vehicletype;}
			set{ vehicletype = value;}
		}

		public string VehicleEngine
		{
			get{ return vehicleengine;}
			set{ vehicleengine = value;}
		}

		public string VehicleChassis
		{
			get{ return vehiclechassis;}
			set{ vehiclechassis = value;}
		}

		public string VehicleColor
		{
			get{ return vehiclecolor;}
			set{ vehiclecolor = value;}
		}

		public string VehicleCapacity
		{
			get{ return vehiclecapacity;}
			set{ vehiclecapacity = value;}
		}

		public int SitsNum
		{
			get{ return sitsnum;}
			set{ sitsnum = value;}
		}

		public string Costs
		{
			get{ return costs;}
			set{ costs = value;}
		}

		public DateTime ProduceDate
		{
			get{ return producedate;}
			set{ producedate = value;}
		}

		public DateTime PurchaseDate
		{
			get{ return purchasedate;}
			set{ purchasedate = value;}
		}

		public int VehicleDriver
		{
			get{ return vehicledriver;}
			set{ vehicledriver = value;}
		}

		public int SubordinateDepart
		{
			get{ return subordinatedepart;}
			set{ subordinatedepart = value;}
		}

		public int VehiclePicture
		{
			get{ return vehiclepicture;}
			set{ vehiclepicture = value;}
		}

		public string Remarks
		{
			get{ return remarks;}
			set{ remarks = value;}
		}

		public bool AddNewVehicle()
		{
			// Every field except pkid goes to the AddNewVehicle procedure, so the key is left to
			// the database; the index assignments below must follow this array's order.
			SqlParameter[] sps = new SqlParameter[]
								 {
									 new SqlParameter("@vehiclelicenses",SqlDbType.NVarChar),
									 new SqlParameter("@vehiclebrand",SqlDbType.NVarChar),
									 new SqlParameter("@vehiclemodel",SqlDbType.NVarChar),
									 new SqlParameter("@vehicletype",SqlDbType.Int),
									 new SqlParameter("@vehicleengine",SqlDbType.NVarChar),
									 new SqlParameter("@vehiclechassis",SqlDbType.NVarChar),
									 new SqlParameter("@vehiclecolor",SqlDbType.NVarChar),
									 new SqlParameter("@vehiclecapacity",SqlDbType.NVarChar),
									 new SqlParameter("@sitsnum",SqlDbType.Int),
									 new SqlParameter("@costs",SqlDbType.NVarChar),
									 new SqlParameter("@producedate",SqlDbType.SmallDateTime),
									 new SqlParameter("@purchasedate",SqlDbType.SmallDateTime),
									 new SqlParameter("@vehicledriver",SqlDbType.Int),
									 new SqlParameter("@subordinatedepart",SqlDbType.Int),
									 new SqlParameter("@vehiclepicture",SqlDbType.Int),
									 new SqlParameter("@remarks",SqlDbType.NVarChar)
								 };
			sps[0].Value = vehiclelicenses;
			sps[1].Value = vehiclebrand;
			sps[2].Value = vehiclemodel;
			sps[3].Value = vehicletype;
			sps[4].Value = vehicleengine;
			sps[5].Value = vehiclechassis;
			sps[6].Value = vehiclecolor;
			sps[7].Value = vehiclecapacity;
			sps[8].Value = sitsnum;
			sps[9].Value = costs;
			sps[10].Value = producedate;
			sps[11].Value = purchasedate;
			sps[12].Value = vehicledriver;
			sps[13].Value = subordinatedepart;
			sps[14].Value = vehiclepicture;
			sps[15].Value = remarks;

			try
			{
				// The result is true whenever the call raises no exception; no affected-row count
				// is checked.
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"AddNewVehicle",sps);
				return true;
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
                return false;
			}
		}
		//读取所有车辆信息
		public DataSet GetVehicles()
		{
			// Lists every vehicle, highest PKID first. VehicleType becomes a label, style 20 into
			// char(10) cuts each date to yyyy-mm-dd, and VehicleDriver is replaced by the driver's
			// true name, which is NULL when no user matches. SubordinateDepart stays a raw code
			// here, unlike in GetVehicleInfoByVhcID.
			string sqlc = "select PKID,VehicleLicenses,VehicleBrand,VehicleModel,"+
				"VehicleType=CASE VehicleType WHEN 1 THEN '轿车' " +
				"WHEN 2 THEN '小型客车' " +
				"WHEN 3 THEN '中型客车' " +
				"WHEN 4 THEN '大型客车' " +
				"WHEN 5 THEN '承包车辆' " +
				"WHEN 6 THEN '报废车辆' END,"+
				"VehicleEngine,VehicleChassis,VehicleColor,VehicleCapacity,SitsNum,Costs,"+
				"CONVERT(char(10), ProduceDate, 20) AS ProduceDate," +
				"CONVERT(char(10), PurchaseDate, 20) AS PurchaseDate,"+
                "(select truename from oausers where userid=oaVehicles.VehicleDriver) AS VehicleDriver,"+
				"SubordinateDepart,VehiclePicture,Remarks " +
				"FROM oaVehicles ORDER BY PKID DESC";
			// There is no try here, so a database error propagates and ErrorMessage is not set.
			return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,sqlc);
		}
		//根据当前ID读取车辆信息
		public DataSet GetVehicleInfoByVhcID(int id)
		{
			// Builds the same display shape as GetVehicles for one PKID, except that
			// SubordinateDepart is replaced, under the same column name, by the department name
			// from oaptdepartment. Readers of these columns get text, not the integer codes the
			// fields hold.
			string sqlc = "select PKID,VehicleLicenses,VehicleBrand,VehicleModel,"+
				"VehicleType=CASE VehicleType WHEN 1 THEN '轿车' " +
				"WHEN 2 THEN '小型客车' " +
				"WHEN 3 THEN '中型客车' " +
				"WHEN 4 THEN '大型客车' " +
				"WHEN 5 THEN '承包车辆' " +
				"WHEN 6 THEN '报废车辆' END,"+
				"VehicleEngine,VehicleChassis,VehicleColor,VehicleCapacity,SitsNum,Costs,"+
                "CONVERT(char(10), ProduceDate, 20) AS ProduceDate," +
                "CONVERT(char(10), PurchaseDate, 20) AS PurchaseDate," +
				"(select truename from oausers where userid=oaVehicles.VehicleDriver) AS VehicleDriver,"+
				"(select departmentname from oaptdepartment where departmentcode=SubordinateDepart) as SubordinateDepart," +
				"VehiclePicture,Remarks " +
				"FROM oaVehicles WHERE PKID=" + id;
			return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,sqlc);
		}
		//根据ID读取车辆信息
		public bool GetVehicleByVhcID(int id)
		{
			SqlParameter[] sps = new SqlParameter[]
								 {
									 new SqlParameter("@pkid",SqlDbType.Int)
								 };
			sps[0].Value = id;
			SqlDataReader reader = null;
			try
			{
				// The procedure's result columns must arrive in the order the indices below
				// expect, from PKID at 0 to Remarks at 16.
				reader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.StoredProcedure,"GetVehicleByVhcID",sps);
				// Only the first row is read; with no row the result is false and the fields keep
				// their values.
				if(reader.Read())
				{
					// Convert.ToString gives an empty string for NULL, but the Int32 and DateTime
					// conversions throw on NULL; the catch then returns false with the earlier
					// fields already overwritten.
					pkid             = Convert.ToInt32(reader.GetValue(0));
					vehiclelicenses  = Convert.ToString(reader.GetValue(1));
					vehiclebrand     = Convert.ToString(reader.GetValue(2));
					vehiclemodel     = Convert.ToString(reader.GetValue(3));
					vehicletype      = Convert.ToInt32(reader.GetValue(4));
					vehicleengine    = Convert.ToString(reader.GetValue(5));
					vehiclechassis   = Convert.ToString(reader.GetValue(6));
					vehiclecolor     = Convert.ToString(reader.GetValue(7));
					vehiclecapacity  = Convert.ToString(reader.GetValue(8));
					sitsnum          = Convert.ToInt32(reader.GetValue(9));
					costs            = Convert.ToString(reader.GetValue(10));
					producedate      = Convert.ToDateTime(reader.GetValue(11));
					purchasedate     = Convert.ToDateTime(reader.GetValue(12));
					vehicledriver    = Convert.ToInt32(reader.GetValue(13));
					subordinatedepart= Convert.ToInt32(reader.GetValue(14));
					vehiclepicture   = Convert.ToInt32(reader.GetValue(15));
					remarks          = Convert.ToString(reader.GetValue(16));
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				return false;
			}
			finally
			{
				// Runs on every exit, so the reader is also closed after the returns inside try.
				if (reader != null) reader.Close();
			}
		}
		//根据车辆ID更新车辆信息
		public bool UpdateVehicleByVhcID(int id)
		{
			SqlParameter[] sps = new SqlParameter[]
								 {
									 new SqlParameter("@pkid",SqlDbType.Int),
									 new SqlParameter("@vehiclelicenses",SqlDbType.NVarChar),
									 new SqlParameter("@vehiclebrand",SqlDbType.NVarChar),
									 new SqlParameter("@vehiclemodel",SqlDbType.NVarChar),
									 new SqlParameter("@vehicletype",SqlDbType.Int),
									 new SqlParameter("@vehicleengine",SqlDbType.NVarChar),
									 new SqlParameter("@vehiclechassis",SqlDbType.NVarChar),
									 new SqlParameter("@vehiclecolor",SqlDbType.NVarChar),
									 new SqlParameter("@vehiclecapacity",SqlDbType.NVarChar),
									 new SqlParameter("@sitsnum",SqlDbType.Int),
									 new SqlParameter("@costs",SqlDbType.NVarChar),
									 new SqlParameter("@producedate",SqlDbType.SmallDateTime),
									 new SqlParameter("@purchasedate",SqlDbType.SmallDateTime),
									 new SqlParameter("@vehicledriver",SqlDbType.Int),
									 new SqlParameter("@subordinatedepart",SqlDbType.Int),
									 new SqlParameter("@vehiclepicture",SqlDbType.Int),
									 new SqlParameter("@remarks",SqlDbType.NVarChar)
								 };
			// Here @pkid comes first, so each field index is one higher than in AddNewVehicle. The
			// key comes from the argument, not the pkid field, so fields loaded for one id can be
			// written to another.
			sps[0].Value = id;
			sps[1].Value = vehiclelicenses;
			sps[2].Value = vehiclebrand;
			sps[3].Value = vehiclemodel;
			sps[4].Value = vehicletype;
			sps[5].Value = vehicleengine;
			sps[6].Value = vehiclechassis;
			sps[7].Value = vehiclecolor;
			sps[8].Value = vehiclecapacity;
			sps[9].Value = sitsnum;
			sps[10].Value = costs;
			sps[11].Value = producedate;
			sps[12].Value = purchasedate;
			sps[13].Value = vehicledriver;
			sps[14].Value = subordinatedepart;
			sps[15].Value = vehiclepicture;
			sps[16].Value = remarks;

			try
			{
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"UpdateVehicleByVhcID",sps);
				return true;
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
                return false;
			}
		}
		//根据多个ID删除车辆信息
		public bool DelVehicleByVhcIDS(string[] IDS,out int n)
		{
			// One parameter object is reused for every ID, and only its Value changes.
			SqlParameter[] sps = new SqlParameter[]
								 {
									 new SqlParameter("@pkid",SqlDbType.Int)
								 };
			// n counts finished deletions. With IDS {"7","","9"}, row 7 is deleted,
			// Convert.ToInt32("") throws, and the result is false with n = 1 and row 9 never
			// tried; earlier deletions are not undone here.
			n = 0;
			try
			{
				// An empty array gives true with n = 0, and a null array throws and is caught as
				// false. A null element converts to 0 and is sent as PKID 0.
				foreach(string s in IDS)
				{
					sps[0].Value = Convert.ToInt32(s);
					SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"DelVehicleByVhcID",sps);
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
