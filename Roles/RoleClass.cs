/*
 * Reads and writes records in the oaRoles table: the properties hold one record's fields, which
 * AddRole and UpdateRole send to stored procedures, and GetSingleRole or GetNew fill from a single
 * row. Several DataSet queries list records newest first, filtered by type, month or subject text,
 * and join in the type name and the sender's TrueName. Methods that catch exceptions store the
 * message in _error and return null or false, so callers should check _error after such a result.
 * The list queries GetRole() and GetRole(int) and the reader in GetSingleRole have no catch, so
 * their exceptions reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Role;
namespace ZenviVia.Roles
{
	public class RoleClass
	{
		/// <summary>
		/// Used only by GetRoleDate and GetRoleTxt, which each replace it with a fresh instance
		/// before querying.
		/// </summary>
		DataAccess access=new DataAccess();

        #region 常量定义

        /// <summary>
        /// Stored procedure names passed as command text.
        /// </summary>
        private const string ADD_ROLE="AddRole";
        private const string GET_LST_ROLETYPE="GetLstRoleType";

		/// <summary>
		/// Parameter names must match the parameter names declared in the AddRole stored procedure;
		/// UpdateRole reuses some of them.
		/// </summary>
		private const string TYPEID="@TypeId";
		private const string FROMID="@FromId";
		private const string TOID="@ToId";
		private const string TOPRIV="@ToPriv";
		private const string TOUSER="@ToUser";
		private const string SUBJECT="@Subject";
		private const string CONTENT="@Content";
		private const string SENDTIME="@SendTime";
		private const string ATTACHMENTID="@AttachmentId";
		private const string VIEWCOUNT="@ViewCount";
		private const string READERS="@Readers";
		private const    string ROLEID	="@RoleId";
		private  const    string FILEPATH    ="@FilePath";
		private  const    string FILENAME    ="@FileName";
        
        #endregion

		/// <summary>
		/// Holds the message of the most recent exception caught by this instance; a successful
		/// call does not clear it.
		/// </summary>
		public string _error="";

		#region 字段成员
		/// <summary>
		/// Backing fields for the record; AddRole and UpdateRole read them directly, so the
		/// properties must be set before either call.
		/// </summary>
		private int    _roleid;
		private int    _typeid;
		private int    _fromid;
		private int    _viewcount;
		private string _toid;
		private string _topriv;
		private string _touser;
		private string _subject;
		private string _content;
		private string _attachmentid;
		private string _readers;		
		private string _filepath;
		private string _filename;
		private DateTime _sendtime;
		#endregion

		#region 属性成员
		public int RoleId
		{
			get {return _roleid;}
			set {_roleid=value;}
		}
		public int TypeId
		{
			get {return _typeid;}
			set {_typeid=value;}
		}
		public int FromID
		{
			get {return _fromid;}
			set {_fromid=value;}
		}
		public string ToId
		{
			get {return _toid;}
			set {_toid=value;}
		}
		public string ToPriv
		{
			get {return _topriv;}
			set {_topriv=value;}
		}
		public string ToUser
		{
			get {return _touser;}
			set {_touser=value;}
		}
		public string Subject
		{
			get {return _subject;}
			set {_subject=value;}
		}
		public string Content
		{
			get {return _content;}
			set {_content=value;}
		}
		public DateTime SendTime
		{
			get {return _sendtime;}
			set {_sendtime=value;}
		}
		public string AttachmentId
		{
			get {return _attachmentid;}
			set {_attachmentid=value;}
		}
		public int ViewCount
		{
			get {return _viewcount;}
			set {_viewcount=value;}
		}
		public string Readers
		{
			get {return _readers;}
			set {_readers=value;}
		}
		public string FilePath 
		{
			get {return _filepath ;}
			set {_filepath =value;}
		}
		public string FileName 
		{
			get {return _filename ;}
			set {_filename =value;}
		}
		#endregion

        /// <summary>
        /// Returns the first table from the GetLstRoleType procedure, or null with _error set if
        /// the call throws.
        /// </summary>
        public DataTable GetSltTypeId()
        {
            try
            {
                return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure, GET_LST_ROLETYPE).Tables[0];
            }
            catch (Exception e)
            {
                _error = e.Message;
                return null;
            }
        }

        /// <summary>
        /// 添加分工记录
        /// </summary>
        public bool AddRole(out int id)
        {
            // The out value stays 0 whenever the insert fails.
            id=0;
            SqlConnection sc=new SqlConnection(SystemConfig.ConnectionString);
			try
			{
				SqlCommand cm=new SqlCommand(ADD_ROLE,sc);
				cm.CommandType=CommandType.StoredProcedure;				
				cm.Parameters.Add(TYPEID,SqlDbType.Int);
				cm.Parameters.Add(FROMID,SqlDbType.Int);
				cm.Parameters.Add(TOID,SqlDbType.NVarChar,255);
				cm.Parameters.Add(TOPRIV,SqlDbType.NVarChar,255);
				cm.Parameters.Add(TOUSER,SqlDbType.NVarChar,255);
				cm.Parameters.Add(SUBJECT,SqlDbType.NVarChar,255);
				cm.Parameters.Add(CONTENT,SqlDbType.NText);
				// SmallDateTime only covers years 1900 to 2079, so _sendtime must be set within
				// that range or the command fails.
				cm.Parameters.Add(SENDTIME,SqlDbType.SmallDateTime);
				cm.Parameters.Add(ATTACHMENTID,SqlDbType.NVarChar,255);
				cm.Parameters.Add(VIEWCOUNT,SqlDbType.Int);
				cm.Parameters.Add(READERS,SqlDbType.NVarChar,255);
				// Values are sent with a declared size of 50 characters, narrower than the other
				// text parameters.
				cm.Parameters.Add(FILEPATH,SqlDbType.NVarChar,50);
				cm.Parameters.Add(FILENAME,SqlDbType.NVarChar,50);				
				// The procedure reports the new record's key through this output parameter.
				cm.Parameters.Add(ROLEID,SqlDbType.Int).Direction=ParameterDirection.Output;
				
				cm.Parameters[TYPEID].Value=_typeid;
				cm.Parameters[FROMID].Value=_fromid;
				cm.Parameters[TOID].Value=_toid;
				cm.Parameters[TOPRIV].Value=_topriv;
				cm.Parameters[TOUSER].Value=_touser;
				cm.Parameters[SUBJECT].Value=_subject;
				cm.Parameters[CONTENT].Value=_content;
				cm.Parameters[SENDTIME].Value=_sendtime;
				cm.Parameters[ATTACHMENTID].Value=_attachmentid;
				cm.Parameters[VIEWCOUNT].Value=_viewcount;
				cm.Parameters[READERS].Value=_readers;
				cm.Parameters[FILEPATH].Value=_filepath;
				cm.Parameters[FILENAME].Value=_filename;
				
				// The connection is opened only after every parameter is filled; the finally block
				// closes it on both success and failure.
				sc.Open();
				cm.ExecuteNonQuery();				
				// Read after ExecuteNonQuery, because output parameter values are only available
				// once the command has run.
				id=Convert.ToInt32(cm.Parameters[ROLEID].Value);
				return true;
			}
			catch(Exception e)
			{
				_error=e.Message;
				return false;
			}
			finally
			{
				sc.Close();
			}
        }

		/// <summary>
		/// 按照分类来显示分工记录
		/// </summary>
		public DataSet GetRole(int type)
		{
			// The integer is converted to text inside the WHERE clause; ordering by RoleID DESC
			// puts the newest rows first.
			string sql="SELECT RoleID,FromID,(select TypeName from oaRoleType where oaRoleType.TypeID=oaRoles.TypeID) AS TypeName,(SELECT TrueName from oaUsers where oaUsers.UserID=oaRoles.FromID) as FromName,Subject,Content,SendTime,FilePath,FileName FROM oaRoles Where oaRoles.TypeID=" + type + " ORDER BY RoleID DESC";

			return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,sql);
		}

		/// <summary>
		/// 获取分工记录列表
		/// </summary>
		public DataSet GetRole()
		{
			string sql="SELECT RoleID,FromID,(select TypeName from oaRoleType where oaRoleType.TypeID=oaRoles.TypeID) AS TypeName,(SELECT TrueName from oaUsers where oaUsers.UserID=oaRoles.FromID) as FromName,Subject,Content,SendTime,FilePath,FileName FROM oaRoles ORDER BY RoleID DESC";
			return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,sql);
		}				

		/// <summary>
		/// 根据时间查询记录
		/// </summary>
		public DataSet GetRoleDate(int year,int month)
		{
			// Close is reached only on the success path; an exception skips it and returns null.
			access=new DataAccess();
			try
			{
				DataSet ds=access.getDataSet("SELECT RoleID,FromID,(select TypeName from oaRoleType where oaRoleType.TypeID=oaRoles.TypeID) AS TypeName,(SELECT TrueName from oaUsers where oaUsers.UserID=oaRoles.FromID) as FromName,Subject,Content,SendTime,FilePath,FileName FROM oaRoles where "+MakeSearchDateParam(year,month)+"  ORDER BY RoleID DESC");
				access.Close();
				return ds;
			}
			catch(Exception e)
			{
				_error=e.Message;
				return null;
			}
		}

		public static string MakeSearchDateParam(int year,int month)
		{
			// The range runs from the first day to the last day of the month as given by
			// DaysInMonth, so for a February in a non-leap year eday falls on day 28.
			DateTime sday=new DateTime(year,month,1);
			DateTime eday=new DateTime(year,month,DateTime.DaysInMonth(year,month));
			// A month outside 1 to 12 makes the DateTime constructor throw
			// ArgumentOutOfRangeException before any SQL is built.
			return "  SendTime>='" + sday.ToString("yyyy-MM-dd") + " 0:0:0' AND SendTime<='" + eday.ToString("yyyy-MM-dd") + " 23:59:59'";
		}

		//根据分工记录的标题模糊查询
		public DataSet GetRoleTxt(string txt)
		{
			access=new DataAccess();
			try
			{
				// Doubling each single quote keeps the text inside the LIKE literal; a null
				// argument becomes empty, giving '%%', which matches every non-null Subject.
				string safeTxt=txt==null?"":txt.Replace("'","''");
				DataSet ds=access.getDataSet("SELECT RoleID,FromID,(select TypeName from oaRoleType where oaRoleType.TypeID=oaRoles.TypeID) AS TypeName,(SELECT TrueName from oaUsers where oaUsers.UserID=oaRoles.FromID) as FromName,Subject,Content,SendTime,FilePath,FileName FROM oaRoles where Subject like '%" + safeTxt + "%' ORDER BY RoleID DESC");
				access.Close();
				return ds;
			}
			catch(Exception e)
			{
				_error=e.Message;
				return null;
			}
		}

		/// <summary>
		/// 获取某个ID的详细信息,同时填充属性
		/// </summary>
		public bool GetSingleRole(int id)
		{
            SqlDataReader sdr = null;
			// The column order here fixes the ordinals read below.
			string sql="SELECT RoleID,FromID,TypeID,Subject,Content,SendTime,FilePath,FileName,(select TypeName from oaRoleType where oaRoleType.TypeID=oaRoles.TypeID) AS TypeName,(SELECT TrueName from oaUsers where oaUsers.UserID=oaRoles.FromID) as FromName FROM oaRoles Where oaRoles.RoleID=" + id;
			try
			{
				sdr=SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,sql);
				// Only the first row is read; no matching row returns false and leaves the fields
				// unchanged.
				if(sdr.Read())
				{
					_roleid=sdr.GetInt32(0);
					_fromid=sdr.GetInt32(1);
					_typeid=sdr.GetInt32(2);
					// GetString throws on a NULL Subject or Content, while the file columns go
					// through Convert.ToString, which turns DBNull into an empty string.
					_subject=sdr.GetString(3);
					_content=sdr.GetString(4);
					_sendtime=sdr.GetDateTime(5);
					_filepath=Convert.ToString(sdr.GetValue(6));
					_filename=Convert.ToString(sdr.GetValue(7));
					return true;
				}
				else
				{
					return false;
				}
			}
            finally
            {
                if (sdr != null)
                {
                    sdr.Dispose();
                }
            }

		}

		/// <summary>
		/// Unlike GetSingleRole, this fills a new instance instead of this one and leaves this
		/// object's fields untouched.
		/// </summary>
		public RoleClass GetNew(int id)
		{
			RoleClass _role = new RoleClass();
			SqlParameter[] parms=new SqlParameter[]
				{
					new SqlParameter("@RoleID",SqlDbType.Int)					
				};
			parms[0].Value=id;
			SqlDataReader sdr = null;

			try
			{
				
				// The ordinals below depend on the column order returned by the GetRoleByRoleID
				// procedure.
				sdr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,
					CommandType.StoredProcedure, "GetRoleByRoleID", parms);

				if (sdr.Read())
				{
					_role.RoleId = Convert.ToInt32(sdr.GetValue(0));
					_role.TypeId = Convert.ToInt32 (sdr.GetValue(1));
					_role.FromID = Convert.ToInt32(sdr.GetValue(2));
					_role.ToId = Convert.ToString(sdr.GetValue(3));
					_role.ToPriv = Convert.ToString(sdr.GetValue(4));
					_role.ToUser = Convert.ToString(sdr.GetValue(5));
					_role.Subject = Convert.ToString(sdr.GetValue(6));
					_role.Content = Convert.ToString(sdr.GetValue(7));
					_role.SendTime = Convert.ToDateTime(sdr.GetValue(8));
					_role.AttachmentId = Convert.ToString(sdr.GetValue(9));
					_role.ViewCount = Convert.ToInt32(sdr.GetValue(10));
					_role.Readers = Convert.ToString(sdr.GetValue(11));
					_role.FilePath = Convert.ToString(sdr.GetValue(12));
					_role.FileName= Convert.ToString(sdr.GetValue(13));
				}
				// If no row matches, the returned object still has default field values, so
				// callers cannot tell a miss from a record with zeros and nulls.
				return _role;
			}
			catch(Exception e)
			{
				// The error is recorded on this instance, not on the new object, which is
				// discarded.
				_error=e.Message;
				return null;
			}
			finally
			{
				if (sdr != null)
				{
					sdr.Dispose();
				}
			}
		}

		//更新一条分工记录
		public bool UpdateRole(int id)
		{
			// Only type, sender, recipients, subject, content and time are sent; attachment, view
			// count, readers and file fields are not updated here.
			SqlParameter[] parms=new SqlParameter[]
				{
					new SqlParameter(ROLEID,SqlDbType.Int),
					new SqlParameter(TYPEID,SqlDbType.Int),
					new SqlParameter(FROMID,SqlDbType.NVarChar),
					new SqlParameter(TOID,SqlDbType.NVarChar),
					new SqlParameter(TOPRIV,SqlDbType.NVarChar),
					new SqlParameter(TOUSER,SqlDbType.NVarChar),
					new SqlParameter(SUBJECT,SqlDbType.NVarChar),
					new SqlParameter(CONTENT,SqlDbType.NVarChar),
					new SqlParameter(SENDTIME,SqlDbType.SmallDateTime)
				};
			parms[0].Value=id;
			parms[1].Value=_typeid;
			parms[2].Value=_fromid;
			parms[3].Value=_toid;
			parms[4].Value=_topriv;
			parms[5].Value=_touser;
			parms[6].Value=_subject;
			parms[7].Value=_content;
			parms[8].Value=_sendtime;
			try
			{
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"UpdateRoleByRoleID",parms);
 
				return true;
			}
			catch(Exception e)
			{
				_error=e.Message;
				return false;
			}
		}

		/// <summary>
		/// 删除一个分工记录,可以批量删除
		/// </summary>
		public bool DelRoleByRoleID(string[] IDS,out int n)
		{
			// One parameter object is reused, with its value overwritten before each procedure
			// call.
			SqlParameter[] parms=new SqlParameter[]
				{
					new SqlParameter("@RoleID",SqlDbType.Int)					
				};			
			try
			{
				// Each ID is deleted by its own procedure call, so a failure partway leaves
				// earlier deletions in place while n is reported as 0.
				foreach(string s in IDS)
				{
					// A non-numeric string throws FormatException and stops the loop; a null
					// element converts to 0.
					parms[0].Value=Convert.ToInt32(s);
					SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"DelRoleByRoleID",parms);
				}
				// n counts the IDs processed, not rows actually removed; an empty array gives 0
				// and returns true.
				n=IDS.Length;
				return true;
			}
			catch(Exception e)
			{
				_error=e.Message;
				n=0;
				return false;
			}
		}

	}
}
