using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;

namespace ZenviVia.Archives {
	/// <summary>
	///档案
	/// </summary>
	public class Archives {

		/// <summary>
		/// AddNewArchives sends these public fields as they stand. Strings left unset stay null and
		/// ints stay 0.
		/// </summary>
		public int UserID;						//archive id
		public int UserInfoNumber;				//user info number

		public int UserSex;						//user sex
		public int UserStatus;					//user status
		public int UserDescription;				//user info description

		public int UserHealthyStatus;			//user healthy
		public int UserIsMarried;				//user ismarried
		public int UserPolitical;				//user's political
		public int UserNationality;			//user's nationality

		public string UserName;					//user name
		public string UserPhoto;				//user photo
		public string UserUnit;					//user unit
		public string UserDepartment;			//user's department
		public string UserNativePlace;			//user's nativePlace
		public string UserPosition;				//user's position
		public string UserJob;					//user's job
		public string UserTel;					//user tele number
		public string UserMobile;				//user mobile
		public string UserAddress;				//user home address
		public string UserPost;					//user post number
		public string UserRemarks;				//user remarks
		public string UserBirthDate;			//user birthdate 
		public string UserArchiveAddDate;		//user's archive add date

		public string ErrorMessage;				//func return error message

		DataAccess access = new DataAccess();

		public Archives() {
		}



		/// <summary>
		/// func method add a new archives record
		/// </summary>
		/// <returns>if add a new archive record bool is true</returns>
		public bool AddNewArchives() {

			SqlDataReader myReader;

			// Names and order must match the AddNewArchive procedure. The health parameter is
			// spelled @u_helthystatus there too, so renaming it on one side alone breaks the call.
			SqlParameter[] param = {
				access.MakeInParam("@u_id",SqlDbType.Int,4,UserID),
				access.MakeInParam("@u_infonumber",SqlDbType.Int,4,UserInfoNumber),
				access.MakeInParam("@u_name",SqlDbType.NVarChar,50,UserName),
				access.MakeInParam("@u_sex",SqlDbType.Int,4,UserSex),
				access.MakeInParam("@u_photo",SqlDbType.NVarChar,50,UserPhoto),
				access.MakeInParam("@u_unit",SqlDbType.NVarChar,50,UserUnit),
				access.MakeInParam("@u_department",SqlDbType.NVarChar,50,UserDepartment),
				access.MakeInParam("@u_birthdate",SqlDbType.SmallDateTime,4,UserBirthDate),
				access.MakeInParam("@u_status",SqlDbType.Int,4,UserStatus),
				access.MakeInParam("@u_description",SqlDbType.NVarChar,50,UserDescription),
				access.MakeInParam("@u_nativeplace",SqlDbType.NVarChar,50,UserNativePlace),
				access.MakeInParam("@u_position",SqlDbType.NVarChar,50,UserPosition),
				access.MakeInParam("@u_job",SqlDbType.NVarChar,50,UserJob),
				access.MakeInParam("@u_archiveadddate",SqlDbType.SmallDateTime,4,UserArchiveAddDate),
				access.MakeInParam("@u_helthystatus",SqlDbType.Int,4,UserHealthyStatus),
				access.MakeInParam("@u_ismarried",SqlDbType.Int,4,UserIsMarried),
				access.MakeInParam("@u_political",SqlDbType.Int,4,UserPolitical),
				access.MakeInParam("@u_nationality",SqlDbType.Int,4,UserNationality),
				access.MakeInParam("@u_tel",SqlDbType.NVarChar,50,UserTel),
				access.MakeInParam("@u_mobile",SqlDbType.NVarChar,50,UserMobile),
				access.MakeInParam("@u_address",SqlDbType.NVarChar,255,UserAddress),
				access.MakeInParam("@u_post",SqlDbType.NVarChar,50,UserPost),
				access.MakeInParam("@u_remarks",SqlDbType.NVarChar,255,UserRemarks)};

			try {
				// A true result means only that RunProc did not throw.
				access.RunProc("AddNewArchive",param,out myReader);
			} catch (Exception e) {
				ErrorMessage = e.Message;
				return false;
			}
			return true;
		}




		/// <summary>
		/// func method get archive by search
		/// </summary>
		/// <param name="archive_id">String object archives id</param>
		/// <param name="user_name">String object user name</param>
		/// <param name="user_department">String object user department</param>
		/// <param name="user_status">user status, 0 for any status</param>
		/// <returns>object DataSet</returns>
		public DataSet GetArchiveBySearch(string archive_id,string user_name,string user_department,int user_status) {

			// The 1=1 lets every optional filter below begin with AND.
			string sql = "SELECT * FROM oaArchives WHERE 1=1";

			// Only an empty string skips a filter. A null passes the test, EscapeSql returns null,
			// and the concatenation yields ='', which matches only empty values.
			if (archive_id != "")
				sql += " AND UserInfoNumber='" + EscapeSql(archive_id) + "'";
			if (user_name != "")
				sql += " AND UserName='" + EscapeSql(user_name) + "'";
			if (user_department != "")
				sql += " AND UserDepartment='" + EscapeSql(user_department) + "'";
			// 0 means any status, as the parameter doc says.
			if (user_status != 0)
				sql += " And UserStatus=" + user_status;

			sql = sql + " ORDER BY UserArchiveAddDate DESC";

			try {
				return access.getDataSet(sql,"oaArchives");
			} catch (Exception e) {
				this.ErrorMessage = e.Message;
				return null;
			}
		}

		/// <summary>
		/// Doubles single quotes so the value stays inside its SQL literal, e.g. a'b becomes a''b.
		/// Null is returned unchanged.
		/// </summary>
		private static string EscapeSql(string value) {
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
