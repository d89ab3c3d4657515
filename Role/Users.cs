/*
 * Handles user accounts and permission checks by sending SQL through DataAccess and SqlHelper,
 * mostly as stored procedures. Login and lookups read output parameters, and most of them turn an
 * empty result into null. Registration, default roles, removal and admin edits write to the user,
 * position and permission tables. GetAllPer builds a user's permit codes from role, position and
 * project lists in oaptUserPermit and oaptPositionUser, and IsPermit and ReceiverIsPermit test a
 * permit value against that set. Position comparisons rank users by their lowest PositionOrder and
 * use 999 when no rank is found, and receiver strings with "dep" or "com" prefixes are expanded
 * into user IDs for permission and mobile-number lookups.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Web.Security;
using ZenviVia.Data;

namespace ZenviVia.Role
{
	/// <summary>
	/// All members used by callers are static, so the public constructor is never needed to call
	/// them.
	/// </summary>
	public class Users
	{
		public Users()
		{			
		}

		/// <summary>
		/// Static fields hold one value for the whole application domain, shared by every caller
		/// and request.
		/// </summary>
		public static string UserID;
		public static string UserName;

		//SQL字符串转义
		private static string SqlText(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
			// O'Neil becomes O''Neil; null is returned as null.
			return value == null ? value : value.Replace("'", "''");
		}

		//是否为整数
		private static bool IsInteger(string value)
		{
			int n;
			// Used as a guard before IDs are concatenated into SQL: "12" passes, while "1.5", "",
			// null and values outside the Int32 range fail.
			return int.TryParse(value, out n);
		}

		/// <summary>
		/// 用户登录
		/// </summary>
		/// <param name="userName">用户名</param>
		/// <param name="password">密码</param>
		/// <returns>成功返回用户ID,否则返回null</returns>
		/// 
		public static string Login(string userName,string password,string ip)
		{
			// UserLogin fills the @UserID output; a non-empty value means the name and password
			// matched.
			DataAccess da=new DataAccess();

			SqlParameter[] arParms=new SqlParameter[3];
			arParms[0]=da.MakeInParam("@username",System.Data.SqlDbType.VarChar,25,userName);
			arParms[1]=da.MakeInParam("@password",System.Data.SqlDbType.VarChar,100,password);
			arParms[2]=da.MakeOutParam("@UserID",System.Data.SqlDbType.VarChar,25);
			
			da.RunProc("UserLogin",arParms);
			
			// A DBNull output is not null, but its ToString() is empty, so it also leads to the
			// null result.
			if(arParms[2].Value != null && arParms[2].Value.ToString() != String.Empty) 
			{
				//不活跃-半天忽悠一次
				DataSet ds=da.getDataSet("select count(*) from oaLoginCount where userid="+arParms[2].Value.ToString()+" and LoginDate>='"+DateTime.Now.Date.ToString("yyyy-MM-dd")+"' and   LoginDate<'"+DateTime.Now.Date.AddDays(1).ToString("yyyy-MM-dd")+"'");
				// The count covers today, from midnight up to the next midnight, so only the first
				// successful login each day inserts a row with the escaped IP.
				if(ds.Tables[0].Rows[0][0].ToString()=="0")
					da.insertRow("oaLoginCount","userid,ip",arParms[2].Value.ToString()+",'"+SqlText(ip)+"'");
				// The cast expects a string output; the ID is returned even when a row was already
				// logged today.
				return (string)arParms[2].Value;
			}
			else
			{
				return null;
			}						
		}

		public static void DeleteFriends(string[] IDs)
		{
			DataAccess da=new DataAccess();
			
			try
			{				
				// Every ID is matched against the ID column of oaFriends; any failure is rethrown
				// wrapped with the original as inner exception.
				da.DeleteRows(IDs,"ID","oaFriends");
			}
			catch(Exception e)
			{
				throw new Exception("删除多个好友错误",e);
			}
		}
		/// <summary>
		/// 获取用户好友信息
		/// </summary>
		/// <param name="UserID">用户ID</param>
		/// <returns>SqlDataReader</returns>
		public static SqlDataReader GetUserFriends(string UserID,string Type)
		{
			SqlDataReader dr=null;
			
			DataAccess da=new DataAccess();

			SqlParameter[] arParms = new SqlParameter[2];
			arParms[0]=da.MakeInParam("@UserID",System.Data.SqlDbType.VarChar,10000,UserID);
            arParms[1]=da.MakeInParam("@Type",System.Data.SqlDbType.VarChar,10000,Type);

			try
			{			
				//先取得人员信息
				da.RunProc("UserGetFriendsInfo",arParms,out dr);
				// The reader is returned as RunProc produced it and is not closed here.
				return dr;
				
			}
			catch(Exception e)
			{
				// The full exception text is logged before the wrapped exception is thrown, so the
				// detail survives even if a caller drops the inner exception.
				Error.Log(e.ToString());
				throw new Exception("人员信息读取出错!",e);
			}

		}

		/// <summary>
		/// 添加好友
		/// </summary>
		/// <param name="UserID">用户ID</param>
		/// <param name="FriendID">好友ID</param>
		/// <param name="FriendGroupID">好友组ID</param>
		public static void AddFriend(string UserID,string FriendID,string FriendGroupID)
		{			

			DataAccess da=new DataAccess();
			

			SqlParameter[] arParms = new SqlParameter[3];
			arParms[0]=da.MakeInParam("@UserID",System.Data.SqlDbType.VarChar,10000,UserID);
			arParms[1]=da.MakeInParam("@FriendID",System.Data.SqlDbType.VarChar,10000,FriendID);
            arParms[2]=da.MakeInParam("@FriendGroupID",System.Data.SqlDbType.VarChar,10000,FriendGroupID);
						
			try
			{			
				// Errors are rethrown wrapped, and nothing is returned on success.
				da.RunProc("AddFriend",arParms);
				
				
			}
			catch(Exception e)
			{
				throw new Exception("发送错误!",e);
			}
		}
		
		//根据用户ID获取用户名称
		public static string UserGetName(string UserID)
		{			

			DataAccess da=new DataAccess();
			
			SqlParameter[] arParms=new SqlParameter[2];
			arParms[0]=da.MakeInParam("@UserID",System.Data.SqlDbType.VarChar,25,UserID);
			arParms[1]=da.MakeOutParam("@UserName",System.Data.SqlDbType.VarChar,25);
						
			da.RunProc("UserGetName",arParms);
				

			// A direct cast is used, so a DBNull output throws InvalidCastException instead of
			// returning null.
			string UserName = (string)arParms[1].Value;
			
			// Only an empty name maps to null.
			if(UserName == String.Empty) 
			{
				return null;
			}
			else
			{
				return UserName;
			}								
			
		}

		//根据用户ID获取真实姓名
		public static string UserGetTrueName(string UserID)
		{
				

			DataAccess da=new DataAccess();
			
			SqlParameter[] arParms=new SqlParameter[2];
			arParms[0]=da.MakeInParam("@UserID",System.Data.SqlDbType.VarChar,25,UserID);
			arParms[1]=da.MakeOutParam("@TrueName",System.Data.SqlDbType.VarChar,25);
			
			da.RunProc("UserGetTrueName",arParms);
						
			// Same pattern as UserGetName: an empty TrueName gives null, while DBNull fails the
			// cast.
			if((string)arParms[1].Value == String.Empty) 
			{
				return null;
			}
			else
			{
				return (string)arParms[1].Value;
			}								
			
		}
		
		//根据帐号获取UserID
		public static string UserGetID(string UserName)
		{			

			DataAccess da=new DataAccess();
			
			SqlParameter[] arParms=new SqlParameter[2];
			arParms[0]=da.MakeInParam("@UserName",System.Data.SqlDbType.VarChar,25,UserName);
			arParms[1]=da.MakeOutParam("@UserID",System.Data.SqlDbType.VarChar,25);
			
			da.RunProc("UserGetID",arParms);
			
			// ToString() turns DBNull into "", so unlike UserGetName an unknown account returns
			// null instead of throwing.
			string UserID = arParms[1].Value.ToString();
			if(UserID == String.Empty) 
			{
				return null;
			}
			else
			{
				return UserID;
			}								
			
		}

        public static bool Reg(string UserName, string PassWord, string Email, string Question, string Answer, string DeptCode, string TrueName)
        {
            DataAccess da = new DataAccess();
            // The password goes through Tools.Encrypt before storage, the same transform RePass
            // and ResetUserInfo apply, so later comparisons stay consistent.
            return da.insertUser(UserName, Tools.Encrypt(PassWord), Email, Question, Answer, DeptCode, TrueName);
        }

        public static void SetDefaultRole(string UserID,string pos)
        {
            DataAccess da = new DataAccess();
            // @PosList is the position with a trailing comma, e.g. "3" becomes "3,", matching the
            // comma-terminated lists that GetAllPer concatenates.
            SqlParameter[] arParms = { da.MakeInParam("@UserID", SqlDbType.Int, 4, UserID), da.MakeInParam("@Pos", SqlDbType.Int, 4, pos), da.MakeInParam("@PosList", SqlDbType.NVarChar, 50, pos + ",") };

            // Role and project both start as "1,", and PermitCode and LimitCode start empty.
            SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text,
                        "INSERT INTO oaptUserPermit (UserID,RoleCode,PositionCode,ProjectCode,PermitCode,LimitCode) VALUES (@UserID,'1,',@PosList,'1,','','')", arParms);
            // The same parameter array is passed again; this statement uses only @UserID and @Pos.
            SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text,
                        "INSERT INTO oaptPositionUser (UserID,PositionCode) VALUES (@UserID,@Pos)", arParms);
        }

        /// <summary>
        /// The value is compared to userid columns, and to SenderID in oaSMS, despite the
        /// parameter's name.
        /// </summary>
        public static void unReg(string UserName)
        {

            DataAccess da = new DataAccess();            
            da.DeleteRow(UserName, "userid", "oaptUserPermit");
            da.DeleteRow(UserName, "userid", "oaptPositionUser");
            da.DeleteRow(UserName, "userid", "oaptRoleUser");
            da.DeleteRow(UserName, "userid", "oaptUserAuthorized");
            da.DeleteRow(UserName, "SenderID", "oaSMS");
            // The OaUsers row is removed last, after the rows in the other five tables that carry
            // the same value.
            da.DeleteRow(UserName, "userid", "OaUsers");
        }


        //获取用户的详细信息
        public static string[] UserGetInfo(string UserID)
        {
            // Filled in output order: UserName, DeptName, DeptCode, PosName.
            string[] userinfo = new string[4];

            DataAccess da = new DataAccess();

            SqlParameter[] arParms = new SqlParameter[5];
            arParms[0] = da.MakeInParam("@UserID", System.Data.SqlDbType.VarChar, 25, UserID);
            arParms[1] = da.MakeOutParam("@UserName", System.Data.SqlDbType.VarChar, 25);
            arParms[2] = da.MakeOutParam("@DeptName", System.Data.SqlDbType.VarChar, 25);
            arParms[3] = da.MakeOutParam("@DeptCode", System.Data.SqlDbType.VarChar, 25);
            arParms[4] = da.MakeOutParam("@PosName", System.Data.SqlDbType.VarChar, 25);

            da.RunProc("UserGetInfo", arParms);           

            // DBNull or an empty user name yields null; the other three outputs are cast directly,
            // so a DBNull among them throws.
            if (arParms[1].Value == System.DBNull.Value)
            {
                return null;
            }
            else
            {
                if ((string)arParms[1].Value == String.Empty)
                {
                    return null;
                }
                else
                {
                    userinfo[0] = (string)arParms[1].Value;
                    userinfo[1] = (string)arParms[2].Value;
                    userinfo[2] = (string)arParms[3].Value;
                    userinfo[3] = (string)arParms[4].Value;

                    return userinfo;
                }
            }
        }

        
        public static bool RePass(string userid, string pass, string newpass)
        {
            // Both passwords are encrypted and escaped, so the row changes only when the stored
            // password equals the encrypted old one; the result is UpdateRow's.
            if (!IsInteger(userid)) return false;
            DataAccess da = new DataAccess();
            return da.UpdateRow("oaUsers", "Password='" + SqlText(Tools.Encrypt(newpass)) + "' WHERE UserID=" + userid + " AND Password='" + SqlText(Tools.Encrypt(pass)) + "'");            
        }

        public static SqlDataReader GetMyDept(string userid, string permitcode, string companycode, string allpermitcode)
        {
            int isper = 0;//是否能够获取
            // permitcode must equal one comma-separated item exactly: with "3,7,12", "7" passes
            // and "1" does not. A null list throws NullReferenceException.
            string[] allper=allpermitcode.Split(',');

            foreach (string tempcode in allper)
            {
                if (tempcode == permitcode) isper = 1;
            }

            if (isper == 1)//可以获取
            {
                DataAccess da = new DataAccess();
                SqlDataReader datarea = null;

                SqlParameter[] arParms = new SqlParameter[2];
                arParms[0] = da.MakeInParam("@UserID", System.Data.SqlDbType.VarChar, 25, userid);
                arParms[1] = da.MakeInParam("@CompanyCode", System.Data.SqlDbType.VarChar, 25, companycode);

                // The reader from UserGetDept is returned unclosed; null is returned when the
                // permit code is absent.
                da.RunProc("UserGetDept", arParms, out datarea);

                return datarea;
            }
            else
                return null;
			
        }

        public static SqlDataReader GetMyCompy(string userid, string permitcode, string allpermitcode)
        {
            int isper = 0;//是否能够获取
            // Same exact-match permit test as GetMyDept before UserGetCompany runs.
            string[] allper = allpermitcode.Split(',');

            foreach (string tempcode in allper)
            {
                if (tempcode == permitcode) isper = 1;
            }

            if (isper == 1)//可以获取
            {
                DataAccess da = new DataAccess();

                SqlDataReader datarea = null;

                SqlParameter[] arParms = new SqlParameter[1];
                arParms[0] = da.MakeInParam("@UserID", System.Data.SqlDbType.VarChar, 25, userid);              

                da.RunProc("UserGetCompany", arParms, out datarea);

                return datarea;
            }
            else
                return null;
        }

        //根据用户Id获取用户名
        public static string GetUserNameByUserID(int id)
        {
            // Always returns a string: the name, a fixed message when no row is read, or exception
            // text with a suffix on error.
            SqlDataReader sdr = null;
            SqlParameter[] ParameID ={
							 new SqlParameter("@UserID",SqlDbType.Int)
						 };
            ParameID[0].Value = id;
            try
            {
                sdr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.StoredProcedure, "GetUserNameByUserID", ParameID);
                if (sdr.Read()) return Convert.ToString(sdr.GetValue(0));
                else return "用户不存在";
            }
            catch (Exception e)
            {
                return e.ToString() + "读取错误";
            }
            finally
            {
                if (sdr != null)
                {
                    // The reader is disposed in finally, so this happens on the success, not-found
                    // and error paths.
                    sdr.Dispose();
                }
            }
        }

        //获取用户所拥有的权限
        public static string GetAllPer(string UserID)
        {
            // Convert.ToInt32 throws on non-numeric text, and IDs of zero or below give an empty
            // result.
            if (Convert.ToInt32(UserID) <= 0){return string.Empty;}

            DataAccess da = new DataAccess();
            DataSet ds;

            StringBuilder sbrole = new StringBuilder();
            StringBuilder sbpos = new StringBuilder();
            StringBuilder sbproject = new StringBuilder();
            StringBuilder sbpermit = new StringBuilder();

            //用户无限制权限
            StringBuilder sblimit = new StringBuilder();

            //UserPermit
            ds = da.GetDataSet("*", "oaptUserPermit", "Userid=" + UserID);
            // With no oaptUserPermit row the result is empty, even if the user has rows in
            // oaptPositionUser.
            if (ds.Tables[0].Rows.Count == 0) return string.Empty;

            // Ordinals 1 to 5 assume the column order RoleCode, PositionCode, ProjectCode,
            // PermitCode, LimitCode. Values are appended with no separator, so each must already
            // end in a comma, e.g. "1," + "3," gives "1,3,".
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sbrole.Append(ds.Tables[0].Rows[i][1].ToString());
                sbpos.Append(ds.Tables[0].Rows[i][2].ToString());
                sbproject.Append(ds.Tables[0].Rows[i][3].ToString());
                sbpermit.Append(ds.Tables[0].Rows[i][4].ToString());                
                sblimit.Append(ds.Tables[0].Rows[i][5].ToString());
            }
            ds.Reset();

            //每当一个人的sbrole里放入一个"," 就要 pos里放入一个","

            //PositionUser
            ds = da.GetDataSet("PositionCode", "oaptPositionUser", "Userid=" + UserID);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Position codes from oaptPositionUser are each followed by a comma to keep the
                // same list format.
                sbpos.Append(ds.Tables[0].Rows[i][0].ToString());
                sbpos.Append(",");
            }
            // The final "0" closes each list for the IN clauses below: "1,3," becomes "1,3,0", and
            // an empty list becomes "0".
            sbrole.Append("0");
            sbpos.Append("0"); sbproject.Append("0");
            ds.Reset();

            
            //RolePermit
            ds = da.GetDataSet("  PermitCode", "oaptRolePermit", string.Format("RoleCode in ({0})", sbrole.ToString()));
            // Permit codes from each lookup are appended exactly as stored; no separator is added
            // here.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sbpermit.Append(ds.Tables[0].Rows[i][0].ToString());
            }

            //PositionPermit
            ds = da.GetDataSet(" PermitCode ", "oaptPositionPermit", string.Format(" PositionCode in ({0})", sbpos.ToString()));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sbpermit.Append(ds.Tables[0].Rows[i][0].ToString());
            }

            //ProjectPermit
            ds = da.GetDataSet(" PermitCode ", "oaptProjectPermit", string.Format(" ProjectCode in ({0})", sbproject.ToString()));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sbpermit.Append(ds.Tables[0].Rows[i][0].ToString());
            }

            ArrayList arrp = Tools.GetDistValueArrayList(sbpermit.ToString());//排序去重			
			

            //去除无限制权限
            foreach (string s in sblimit.ToString().Split(','))
            {
                // After de-duplication, ArrayList.Remove drops the single matching code. For
                // example, permits 2,5,9 with limits "5," leave 2,9.
                arrp.Remove(s);
            }	

            // Joined with commas, e.g. "2,9"; an empty list gives "".
            return string.Join(",",(string[])arrp.ToArray(typeof(string)));
        }

        //获取用户没有限制的所拥有的权限
        public static string GetAllPerNotLimit(string UserID)
        {
            // Same collection as GetAllPer, but LimitCode is not read and nothing is removed, so
            // limited permits stay in the result.
            if (Convert.ToInt32(UserID) <= 0) { return string.Empty; }

            DataAccess da = new DataAccess();
            DataSet ds;

            StringBuilder sbrole = new StringBuilder();
            StringBuilder sbpos = new StringBuilder();
            StringBuilder sbproject = new StringBuilder();
            StringBuilder sbpermit = new StringBuilder();

          

            //UserPermit
            ds = da.GetDataSet("*", "oaptUserPermit", "Userid=" + UserID);
            if (ds.Tables[0].Rows.Count == 0) return string.Empty;

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sbrole.Append(ds.Tables[0].Rows[i][1].ToString());
                sbpos.Append(ds.Tables[0].Rows[i][2].ToString());
                sbproject.Append(ds.Tables[0].Rows[i][3].ToString());
                sbpermit.Append(ds.Tables[0].Rows[i][4].ToString());
               
            }
            ds.Reset();

            //每当一个人的sbrole里放入一个"," 就要 pos里放入一个","

            //PositionUser
            ds = da.GetDataSet("PositionCode", "oaptPositionUser", "Userid=" + UserID);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sbpos.Append(ds.Tables[0].Rows[i][0].ToString());
                sbpos.Append(",");
            }
            sbrole.Append("0");
            sbpos.Append("0"); sbproject.Append("0");
            ds.Reset();


            //RolePermit
            ds = da.GetDataSet("  PermitCode", "oaptRolePermit", string.Format("RoleCode in ({0})", sbrole.ToString()));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sbpermit.Append(ds.Tables[0].Rows[i][0].ToString());
            }

            //PositionPermit
            ds = da.GetDataSet(" PermitCode ", "oaptPositionPermit", string.Format(" PositionCode in ({0})", sbpos.ToString()));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sbpermit.Append(ds.Tables[0].Rows[i][0].ToString());
            }

            //ProjectPermit
            ds = da.GetDataSet(" PermitCode ", "oaptProjectPermit", string.Format(" ProjectCode in ({0})", sbproject.ToString()));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sbpermit.Append(ds.Tables[0].Rows[i][0].ToString());
            }                       



            //排序
            return Tools.GetDistValues(sbpermit.ToString());
        }

		//根据权限值获取权限
		public static string PerValueToCode(string pervalue)
		{
			DataAccess da=new DataAccess();
			// The lookup escapes the value; the result is read from the first row of the first
			// table.
			DataSet ds=da.GetDataSet("PermitCode","oaptPermit","PermitValue='"+SqlText(pervalue)+"'");
			// Reads the table by name, so it depends on GetDataSet naming the table "oaptPermit";
			// "0" is returned when no permit matches.
			if(ds.Tables["oaptPermit"].Rows.Count>0)
				return ds.Tables[0].Rows[0][0].ToString();			
			else 
				return "0";
		}

        //获取用户的某一权限值是否存在
        public static bool IsPermit(string userid, string permitvalue)
        {
            ArrayList al = new ArrayList();
            // An unknown permit value maps to "0", which matches only if "0" is among the user's
            // codes; an empty permit set splits into one empty item.
            al.AddRange(GetAllPer(userid).Split(','));
            return al.Contains(PerValueToCode(permitvalue));            
        }

        //传入所有上级的权限值是否存在
        public static bool IsPermitIds(string permitids, string permitvalue)
        {          
            ArrayList al = new ArrayList();
            // Same test as IsPermit against a caller-supplied comma list, with no database read
            // for the user.
            al.AddRange(permitids.Split(','));
            return al.Contains(PerValueToCode(permitvalue));           
        }

        //通过判断传入的用户Id和他的职位19是否为空  29空则返回999 ，相同 返回true 不相同，peoid uid 小则返回true 大则返回false
        /*uid为两机构人员或者两人员比较
         * fid 为两人员间的比较
         * 1.表示两机构人员比较-->传入相应的各自岗位
         * 2.两人员比较-->传入相应的人员ID
         * 
         */
        public static bool UserUpPos(int userid, string pos)
        {
            // userid is reused to hold the user's lowest PositionOrder. True when the user ranks
            // below the named position's order, e.g. 3 vs 5 gives true and 5 vs 5 gives false. An
            // unknown position with a ranked user gives true, and an unranked user gives false.
            int posid = 999;
            DataAccess da = new DataAccess();
            //根据人员取岗位
            SqlDataReader sdr = da.GetSqlDataReader("SELECT   TOP 1  p.PositionOrder  FROM      oaptPositionUser AS u INNER JOIN                 oaptPosition AS p ON p.PositionCode = u.PositionCode WHERE   (u.UserID = " + userid.ToString() + " ) ORDER BY p.PositionOrder ");
            if (sdr.Read())
            {
                userid = Convert.ToInt32(sdr.GetValue(0));
            }
            else
            {
                userid = 999;
            }
            // da is closed after each reader, before the second query reuses it.
            da.Close();

            //根据岗位取岗位序号
            sdr = da.GetSqlDataReader("SELECT   TOP 1  PositionOrder  FROM     oaptPosition  WHERE   ( PositionName = '" + SqlText(pos) + "' )  ");
            if (sdr.Read())
            {
                posid = Convert.ToInt32(sdr.GetValue(0));
            }
            else
            {
                posid = 999;
            }
            da.Close();

            // 999 is the value set when a lookup reads no row, so these checks handle the no-rank
            // cases before the numeric comparison.
            if (posid == 999 && userid != 999)
            {
                return true;
            }
            if (userid == 999 && posid != 999)
            {
                return false;
            }
            if (userid == 999 && posid == 999)
            {
                return false;
            }
            if (userid < posid)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Compares the lowest PositionOrder of two users. It is true when fid's order is smaller,
        /// e.g. 2 vs 4, or when only sid has no rank. It is false on a tie or when fid has no rank.
        /// </summary>
        public static bool FirstPosMore(int fid, int sid)
        {
            DataAccess da = new DataAccess();
            //根据人员取岗位
            SqlDataReader sdr = da.GetSqlDataReader("SELECT   TOP 1  p.PositionOrder  FROM      oaptPositionUser AS u INNER JOIN                 oaptPosition AS p ON p.PositionCode = u.PositionCode WHERE   (u.UserID = " + fid.ToString() + " ) ORDER BY p.PositionOrder ");
            if (sdr.Read())
            {
                fid = Convert.ToInt32(sdr.GetValue(0));
            }
            else
            {
                fid = 999;
            }
            da.Close();
            sdr = da.GetSqlDataReader("SELECT   TOP 1  p.PositionOrder  FROM      oaptPositionUser AS u INNER JOIN                 oaptPosition AS p ON p.PositionCode = u.PositionCode WHERE   (u.UserID = " + sid.ToString() + " ) ORDER BY p.PositionOrder ");
            if (sdr.Read())
            {
                sid = Convert.ToInt32(sdr.GetValue(0));
            }
            else
            {
                sid = 999;
            }
            da.Close();

            if (fid == 999 && sid != 999)
            {
                return false;
            }
            if (sid == 999 && fid != 999)
            {
                return true;
            }
            if (sid == 999 && fid == 999)
            {
                return false;
            }
            if (fid < sid)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //一般员工只能对下级进行操作
        public static bool ReceiverIsPermit(string ids, string permitvalue, int uid)
        {
            // ids mixes plain user IDs with "dep<n>" and "com<n>" entries that stand for all users
            // of a department or company.
            string[] s = Regex.Split(ids, ",");
              //过滤后前的
            Hashtable receiver = new Hashtable();
            bool returnb = false;
            // When UserUpPos is false for uid and the position name passed, the method returns
            // true without checking any receiver.
            if (!UserUpPos(uid, "员工"))
            {
                returnb = true;
                return returnb;
            }

            try
            {
                for (int i = 0; i < s.Length; i++)
                {
                    //送接收者为 
                    if ((new Regex("^dep(.)*")).IsMatch(s[i]))
                    {
                        try
                        {
                            // Replace strips every "dep" before Int32.Parse; a failed parse or
                            // lookup is logged and only that entry is skipped.
                            string[] dep = new Department().GetUserIDsByDeptID(Int32.Parse(s[i].Replace("dep", ""))).Split(',');
                            foreach (string d in dep)
                            {
                                // Blank IDs and IDs already collected are skipped. Group members
                                // are stored with "1", and direct IDs with "0".
                                if (receiver.Contains(d) == false && d.Trim() != "")
                                {
                                    receiver.Add(d, "1");
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Error.Log(e.Message);
                        }
                    }
                    else
                        if ((new Regex("^com(.)*")).IsMatch(s[i]))
                        {
                            try
                            {
                                string[] com = new Company().GetUserIDsByCompanyID(Int32.Parse(s[i].Replace("com", ""))).Split(',');
                                foreach (string c in com)
                                {
                                    if (receiver.Contains(c) == false && c.Trim() != "")
                                    {
                                        receiver.Add(c, "1");
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                Error.Log(e.ToString());
                            }
                        }
                        else
                        {
                            if (receiver.Contains(s[i]) == false && s[i].Trim() != "")
                            {
                                receiver.Add(s[i], "0");
                            }
                        }
                }
            }
            catch (Exception e)
            {
                // The false set here is overwritten by the loop below if any receivers were
                // collected before the error.
                returnb = false;
                Error.Log(e.Message);
            }

            foreach (DictionaryEntry de in receiver)
            {
                // The result is true as soon as one receiver both holds the permit and ranks below
                // uid. The single & runs both checks every time, and a non-numeric direct ID makes
                // Convert.ToInt32 throw outside any try.
                returnb = IsPermit(de.Key.ToString(), permitvalue) & FirstPosMore(uid, Convert.ToInt32(de.Key));

                if (returnb == true)
                {
                    break;
                }
            }

            return returnb;            
        }

        //user page
        //alert time
        public static void SetAlertType(int t, int uid)
        { 
			DataAccess da=new DataAccess();
			// The single-argument UpdateRow takes a complete statement, and both ints are
			// concatenated directly.
			da.UpdateRow("UPDATE oaUsers SET AlertType="+t+" WHERE UserID="+uid);
        }
        public static int GetAlertType(int uid)
        {
			DataAccess da=new DataAccess();
			// Returns 0 when the user has no oaUsers row.
			DataSet ds=da.getDataSet("SELECT AlertType FROM oaUsers WHERE UserID="+uid);
			if(ds.Tables[0].Rows.Count>0)
				return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
			return 0;
        }

        //sms
        public static string GetTelNumber(int userid)
        {
            // The ID is compared as a quoted literal; "0" is returned when no contact row exists.
            DataSet ds = new DataAccess().getDataSet("SELECT UserMobile FROM oaColleagueContacts WHERE UserID ='" + userid + "'");
            if (ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0][0].ToString();
            else
                return "0";
        }
        //个人相关左侧菜单显示
        public static bool IsBirthday(int userid)
        { 
            DataSet ds=new DataAccess().getDataSet("SELECT Birthday FROM oaInformation WHERE UserID="+userid);
            if (ds.Tables[0].Rows.Count>0)
            { 
                // An empty or DBNull Birthday gives "" here, and Convert.ToDateTime throws on it.
                DateTime d=Convert.ToDateTime(ds.Tables[0].Rows[0][0].ToString());
                
                // Only month and day are compared, so the year is ignored, and a 29 February
                // birthday matches only in leap years.
                return d.Month == DateTime.Now.Month && d.Day == DateTime.Now.Day;
            }
            return false;
        }

        public static string GetTelNumber(Hashtable receiver)
        {
            StringBuilder sbId = new StringBuilder();
            StringBuilder sbNumber = new StringBuilder();

            foreach ( DictionaryEntry de in receiver )       
            {
                // Only integer keys are used, so unexpanded "dep"/"com" keys are dropped.
                if (IsInteger(de.Key.ToString()))
                    sbId.Append( de.Key + "," );
            }
            //都是用户ID
            DataSet ds = new DataAccess().getDataSet("SELECT UserMobile FROM oaColleagueContacts WHERE UserID IN (" + sbId + "0)");

            if (ds.Tables[0].Rows.Count > 0)
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Non-numeric mobiles are skipped. If the last row is skipped, the previous
                    // number keeps its comma, which TrimEnd removes.
                    if (Tools.IsNumeric(ds.Tables[0].Rows[i][0].ToString()))
                        if (i == ds.Tables[0].Rows.Count - 1)
                            sbNumber.Append(ds.Tables[0].Rows[i][0].ToString());
                        else
                            sbNumber.Append(ds.Tables[0].Rows[i][0].ToString() + ",");
                }

            return sbNumber.ToString().TrimEnd(',');
        }

        public static string GetTelNumber(string Receiver)
        {
            // Expands receivers the same way as ReceiverIsPermit, then runs the same mobile lookup
            // as the Hashtable overload.
            string[] s = Regex.Split(Receiver, ",");
            Hashtable receiver = new Hashtable();
            StringBuilder sbId = new StringBuilder();
            StringBuilder sbNumber = new StringBuilder();
            try
            {
                for (int i = 0; i < s.Length; i++)
                {
                    //送接收者为 
                    if ((new Regex("^dep(.)*")).IsMatch(s[i]))
                    {
                        try
                        {
                            string[] dep = new Department().GetUserIDsByDeptID(Int32.Parse(s[i].Replace("dep", ""))).Split(',');
                            foreach (string d in dep)
                            {
                                if (receiver.Contains(d) == false && d.Trim() != "")
                                {
                                    receiver.Add(d, "1");
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Error.Log(e.Message);
                        }
                    }
                    else
                        if ((new Regex("^com(.)*")).IsMatch(s[i]))
                        {
                            try
                            {
                                string[] com = new Company().GetUserIDsByCompanyID(Int32.Parse(s[i].Replace("com", ""))).Split(',');
                                foreach (string c in com)
                                {
                                    if (receiver.Contains(c) == false && c.Trim() != "")
                                    {
                                        receiver.Add(c, "1");
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                Error.Log(e.ToString());
                            }
                        }
                        else
                        {
                            if (receiver.Contains(s[i]) == false && s[i].Trim() != "")
                            {
                                receiver.Add(s[i], "0");
                            }
                        }
                }
            }
            catch (Exception e)
            {
                // A failure outside the per-entry handlers is logged, and the receivers collected
                // so far are still used.
                Error.Log(e.Message);
            }

            foreach (DictionaryEntry de in receiver)
            {
                if (IsInteger(de.Key.ToString()))
                    sbId.Append(de.Key + ",");
            }

            //都是用户ID
            DataSet ds = new DataAccess().getDataSet("SELECT UserMobile FROM oaColleagueContacts WHERE UserID IN (" + sbId + "0)");

            if (ds.Tables[0].Rows.Count > 0)
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (Tools.IsNumeric(ds.Tables[0].Rows[i][0].ToString()))
                        if (i == ds.Tables[0].Rows.Count - 1)
                            sbNumber.Append(ds.Tables[0].Rows[i][0].ToString());
                        else
                            sbNumber.Append(ds.Tables[0].Rows[i][0].ToString() + ",");
                }

            // Unlike the Hashtable overload there is no TrimEnd, so a trailing comma stays when
            // the last row is not numeric.
            return sbNumber.ToString();
        }

        //admin ---->set user
        public static bool ResetUserInfo(string PassWord, string Email, string DeptCode, string TrueName, string Pos,string isDel,string UserID)
        {
            // The three values concatenated unquoted into SQL must parse as integers, or nothing
            // is changed.
            if (!IsInteger(Pos) || !IsInteger(isDel) || !IsInteger(UserID)) return false;

            DataAccess da = new DataAccess();

            // The position update runs first and its result is ignored, so it stays even if the
            // user update below fails.
            da.UpdateRow("update oaptPositionUser set PositionCode=" + Pos + " where userid=" + UserID); 
            
            // An empty password keeps the stored one; any other value is encrypted and replaces
            // it, along with the other fields.
            if(PassWord!=string.Empty)
                return da.UpdateRow("update oaUsers set password='"+SqlText(Tools.Encrypt(PassWord))+"',email='"+SqlText(Email)+"',isDel="+isDel+",deptcode='"+SqlText(DeptCode)+"', truename='"+SqlText(TrueName)+"' where userid="+UserID);
            else
                return da.UpdateRow("update oaUsers set email='" + SqlText(Email) + "',isDel=" + isDel + ",deptcode='" + SqlText(DeptCode) + "', truename='" + SqlText(TrueName) + "' where userid=" + UserID);
        }
    }
}
