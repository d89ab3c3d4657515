/*
 * Stores and queries client and colleague contact records in a SQL database. Callers fill the
 * public fields and then call one of the two Add methods, or call a query method that returns a
 * DataSet. Client inserts and every query build SQL text by concatenation and pass it to the
 * shared DataAccess instance; values go through SqlString or SqlNumber first. Colleague inserts
 * instead run a parameterized SqlCommand on their own connection. Query failures are caught: the
 * method returns null and sets ErrorMessage.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;

namespace ZenviVia.Contacts
{
	public class Contacts
	{
		/// <summary>
		/// One DataAccess per Contacts instance, shared by the client insert and all query methods.
		/// </summary>
		DataAccess access=new DataAccess();

		/// <summary>
		/// Set by a query method when it catches an exception; it is not cleared by a later
		/// successful call, so callers should test for a null result rather than an empty message.
		/// </summary>
		public string ErrorMessage;
		public string UserID;
		public string UserName;
		public string UserNickName;
		public string UserEnterName;
		public string UserCompany;

		public string DropDeptCode;
		public string UserMinistration;
		public string UserContactName;
		public string UserDept;
		public string UserEnterAddress;
		public string UserEnterPost;
		public string UserEnterTel;
		public string UserEnterFax;
		public string UserHomeAddress;
		public string UserMobileNumber;
		public string UserMobileNumber1;
		public string UserMobileNumber2;
		public string UserMobile;
		public string UserMSN;
		public string UserCredit;
		public string UserRemarks;
		public int AddUser;
		public int IsBlack;
		public int IsPublic;
		public string UserBirthDate;

		public Contacts()
		{
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null is returned as null, which C# concatenation turns into an empty
		/// string.
		/// </summary>
		private static string SqlString(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// Emits the value only if it parses as a long, e.g. "42" gives 42, while "abc", "" or null
		/// give the literal NULL; an equality test against NULL is never true, so such a filter
		/// matches no rows.
		/// </summary>
		private static string SqlNumber(string value)
		{
			long number;
			return long.TryParse(value, out number) ? number.ToString() : "NULL";
		}

		public bool AddNewClientContact()
		{
			// IsBlack and IsPublic are ints and go in unquoted; any exception from insertRow
			// propagates, so true is returned only when the insert did not throw.
			access.insertRow("oaClientContacts", "UserID, CompanyName, UserName, UserDeptCode, UserMinistration, UserTel, UserMSN, UserCredit, IsBlack , UserRemarks ,IsPublic",SqlNumber(UserID)+",'"+SqlString(UserEnterName)+"','"+SqlString(UserName)+"','"+SqlString(UserDept)+"','"+SqlString(UserMinistration)+"','"+SqlString(UserEnterTel)+"','"+SqlString(UserMSN)+"','"+SqlString(UserCredit)+"',"+this.IsBlack+",'"+SqlString(UserRemarks)+"',"+this.IsPublic+"");
			return true;
		}
	
		public bool AddNewColleagueContact()
		{
			SqlCommand InsertCmd = new SqlCommand();
			// Several fields feed differently named columns: DropDeptCode goes to UserDeptCode,
			// UserMobileNumber to UserMobile, and UserHomeAddress to UserAddress.
			InsertCmd.CommandText  = "insert into oaColleagueContacts(AddUser,UserID, UserName, UserCompany, UserDeptCode, UserMinistration, UserMobile, UserMobile1, UserMobile2, UserTel, UserAddress, UserMSN, UserRemarks ,IsPublic) values(@AddUser,@UserID, @UserName,@UserCompany, @UserDeptCode, @UserMinistration, @UserMobile, @UserMobile1, @UserMobile2, @UserTel, @UserAddress, @UserMSN, @UserRemarks ,@IsPublic)";
			InsertCmd.Parameters.Add(new SqlParameter("@AddUser", SqlDbType.Int, 4, "AddUser"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserID", SqlDbType.NVarChar, 50, "UserID"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserName", SqlDbType.NVarChar, 50, "UserName"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserCompany", SqlDbType.NVarChar, 50, "UserCompany"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserDeptCode", SqlDbType.NVarChar, 50, "UserDeptCode"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserMinistration", SqlDbType.NVarChar, 50, "UserMinistration"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserMobile", SqlDbType.NVarChar, 50, "UserMobile"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserMobile1", SqlDbType.NVarChar, 50, "UserMobile1"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserMobile2", SqlDbType.NVarChar, 50, "UserMobile2"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserTel", SqlDbType.NVarChar, 50, "UserTel"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserAddress", SqlDbType.NVarChar, 50, "UserAddress"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserMSN", SqlDbType.NVarChar, 50, "UserMSN"));
			InsertCmd.Parameters.Add(new SqlParameter("@UserRemarks", SqlDbType.NVarChar, 50, "UserRemarks"));
			InsertCmd.Parameters.Add(new SqlParameter("@IsPublic", SqlDbType.Bit, 1, "IsPublic"));
			InsertCmd.Connection = new SqlConnection(Role.SystemConfig.ConnectionString);

			InsertCmd.Parameters["@AddUser"].Value = AddUser;
			InsertCmd.Parameters["@UserID"].Value = UserID;
			InsertCmd.Parameters["@UserName"].Value = UserName;
			InsertCmd.Parameters["@UserCompany"].Value = UserCompany;
			InsertCmd.Parameters["@UserDeptCode"].Value = DropDeptCode;
			InsertCmd.Parameters["@UserMinistration"].Value = UserMinistration;
			InsertCmd.Parameters["@UserMobile"].Value = UserMobileNumber;
			InsertCmd.Parameters["@UserMobile1"].Value = UserMobileNumber1;
			InsertCmd.Parameters["@UserMobile2"].Value = UserMobileNumber2;
			InsertCmd.Parameters["@UserTel"].Value = UserEnterTel;
			InsertCmd.Parameters["@UserAddress"].Value = UserHomeAddress;
			InsertCmd.Parameters["@UserMSN"].Value = UserMSN;
			InsertCmd.Parameters["@UserRemarks"].Value = UserRemarks;
			InsertCmd.Parameters["@IsPublic"].Value = IsPublic;
			// ADO.NET treats a parameter whose Value is null as not supplied and fails the
			// command, so unset string fields are sent as DBNull to store SQL NULL.
			foreach (SqlParameter p in InsertCmd.Parameters)
				if (p.Value == null) p.Value = DBNull.Value;
			InsertCmd.Connection.Open();
			try
			{
				InsertCmd.ExecuteNonQuery(); 
			}
			finally
			{
				// Runs even when the insert throws, so the connection opened above is closed and
				// the exception still reaches the caller.
				InsertCmd.Connection.Close();
				InsertCmd.Dispose();
			}
			return true;
		}


		public DataSet GetAllColleague(int userid)
		{
			string SqlText;
			//升企身份时调用显示该企业下的所有员工
			if(Role.Users.UserUpPos(userid,"员工"))//是企业管理者调用的时候
			{
			// Returns every colleague contact; the subqueries replace company, department and
			// position codes with their names.
			SqlText = "select ContactID,UserName,(select CompanyName from oaptCompany where CompanyCode = UserCompany) as UserCompany,(select DepartmentName from oaptDepartment where DepartmentCode = UserDeptCode) as UserDeptCode,(SELECT PositionName FROM oaptPosition where PositionCode = UserMinistration) as UserMinistration,UserMobile,UserTel,UserMSN,UserRemarks from oaColleagueContacts order by UserCompany";
			}
			else//不是企业管理者调用的时候
			{
			// Limits rows to contacts whose department code equals the DeptCode of the oaUsers row
			// with this userid; userid is an int, so only digits are appended.
			SqlText = "select ContactID,o.UserName,(select CompanyName from oaptCompany where CompanyCode = UserCompany) as UserCompany,(select DepartmentName from oaptDepartment where DepartmentCode = UserDeptCode) as UserDeptCode,(SELECT PositionName FROM oaptPosition where PositionCode = UserMinistration) as UserMinistration,UserMobile,UserTel,UserMSN,UserRemarks from oaColleagueContacts  o inner join oaUsers u  on o.UserDeptCode=u.DeptCode and u.userid="+userid;
			}
			try
			{
				return access.getDataSet(SqlText, "oaColleagueContacts");
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				return null;
			}
		}
		public DataSet GetColleague(string fromid, int flag)
		{
			string SqlText;
			string wherephrase="";
			// flag 1 filters on company code, 2 on department code, and any other value on an
			// exact UserName match; e.g. flag 2 with fromid D'01 gives where UserDeptCode =
			// 'D''01'.
			if(flag == 1)
			{
				wherephrase = " where UserCompany = '"+ SqlString(fromid) +"'";
			}
			else if(flag == 2)
			{
				wherephrase = " where UserDeptCode  = '"+ SqlString(fromid) +"'";
			}
			else
			{
				wherephrase = " where UserName  = '"+ SqlString(fromid) +"'";
			}
			SqlText = "select ContactID,UserName,(select CompanyName from oaptCompany where CompanyCode = UserCompany) as UserCompany,(select DepartmentName from oaptDepartment where DepartmentCode = UserDeptCode) as UserDeptCode,(SELECT PositionName FROM oaptPosition where PositionCode = UserMinistration) as UserMinistration,UserMobile,UserTel,UserMSN,UserRemarks from oaColleagueContacts " + wherephrase + " order by UserCompany";
			try
			{
				return access.getDataSet(SqlText, "oaColleagueContacts");
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				return null;
			}
		}

		public DataSet GetContactBySearch(string contact_name,string uid)
		{   
			//企业的

			string SqlText = "SELECT ContactID,UserName,(select CompanyName from oaptCompany where CompanyCode = UserCompany) as UserCompany,(select DepartmentName from oaptDepartment where DepartmentCode = UserDeptCode) as UserDeptCode,(SELECT PositionName FROM oaptPosition where PositionCode = UserMinistration) as UserMinistration,UserMobile,UserTel,UserMSN,UserRemarks from oaColleagueContacts WHERE 1=1 ";
          
			// A null contact_name throws here, outside the try, so the exception reaches the
			// caller instead of setting ErrorMessage.
			contact_name = contact_name.Replace(";","");
			if( contact_name != "")
			{
				SqlText += " AND UserName LIKE '%" + SqlString(contact_name) + "%'";
			}
			// The owner filter is always added, e.g. name "ab" and uid "5" yield ... AND UserName
			// LIKE '%ab%' AND UserID = 5 ORDER BY ContactID DESC.
			SqlText = SqlText + " AND UserID = " + SqlNumber(uid)+" ORDER BY ContactID DESC";
			
			try
			{
				return access.getDataSet(SqlText, "oaColleagueContacts");
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				return null;
			}
        }
		/// <summary>
		/// Client version of the search: SELECT * returns the raw columns, so codes are not
		/// translated to names; an empty name or company skips that filter.
		/// </summary>
		public DataSet GetContactBySearch2(string contact_name, string contact_company, string uid)
		{   
			//客户的
			string SqlText = "SELECT * FROM oaClientContacts WHERE 1=1";
			contact_name = contact_name.Replace(";","");
			contact_company = contact_company.Replace(";","");
			if( contact_name != "")
			{
				SqlText += " AND UserName LIKE '%" + SqlString(contact_name) + "%'";
			}
			if(contact_company != "")
			{
				SqlText += " AND CompanyName LIKE '%" + SqlString(contact_company) + "%'";
			}
			SqlText = SqlText + " AND UserID = " + SqlNumber(uid)+" ORDER BY ContactID DESC";
			
			try
			{
				return access.getDataSet(SqlText, "oaClientContacts");
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				return null;
			}
		}

		/// <summary>
		/// Searches only blacklisted clients across all owners; semicolons are not stripped here,
		/// and a null argument passes the != "" test and becomes LIKE '%%'.
		/// </summary>
		public DataSet GetContactBySearch3(string contact_name, string contact_company)
		{   
			//客户黑名单的统计
			string SqlText = "SELECT * FROM oaClientContacts WHERE  IsBlack =1";
			if( contact_name != "")
			{
				SqlText += " AND UserName LIKE '%" + SqlString(contact_name) + "%'";
			}
			if(contact_company != "")
			{
				SqlText += " AND CompanyName LIKE '%" + SqlString(contact_company) + "%'";
			}
			SqlText = SqlText +  " ORDER BY ContactID DESC";
			
			try
			{
				return access.getDataSet(SqlText, "oaClientContacts");
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				return null;
			}
		}
		public DataSet GetContactBySearch4(string contact_name, string uid)
		{   
			//员工的的
			string SqlText = "SELECT * FROM oaColleagueContacts WHERE (1=1 ";
			contact_name = contact_name.Replace(";","");
			// The parentheses make the row match when it is either owned by uid or public, and the
			// name filter appended below applies to both cases; a non-numeric uid leaves only
			// public rows.
			SqlText = SqlText + " AND UserID = " + SqlNumber(uid)+" or IsPublic = 1 )";
			if( contact_name != "")
			{
				SqlText += " AND UserName LIKE '%" + SqlString(contact_name) + "%'";
			}
						
			SqlText = SqlText + " ORDER BY ContactID DESC";
			
			try
			{
				return access.getDataSet(SqlText, "oaColleagueContacts");
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				return null;
			}
		}
	}
}
