/*
 * Stores report records and decides who may see them: the instance fields act as one report that
 * AddNewReport sends to a stored procedure and GetPureReport fills from a query, while the
 * remaining methods return DataSets or flags for a user. Visibility rests on two ideas: a report's
 * ToId column holds a comma-separated recipient list or an all-staff marker, and a viewer also
 * sees what users in the same department with a larger position order received.
 * GetReceivedReportIDs and GetUserPositionOrder feed both GetReceiveReports and CheckReportPermit,
 * which share the same ID-collecting logic. Most failures are caught and turned into a false or
 * null return, with the message kept in _error or ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;

namespace ZenviVia.Role
{
	public class Report
	{
		/// <summary>
		/// Stored procedure names used by the write methods; the remaining constants are SQL
		/// parameter names shared by the stored procedure calls and the inline queries.
		/// </summary>
		private const string ADD_NEW_REPORT = "AddNewReport"; 
		private const string ADD_NEW_REPORTBOARD="AddNewReportBoard";
		private const string DEL_REPORT_BY_DOCID = "DelReportByDocID";
		private const string GET_MAX_REPORTID_BY_USERID = "GetMaxReportIDByUserID";
		private const string GET_REPORT_BY_REPORTID = "GetReportByReportID";
		private const string UPDATE_REPORT_SET_ISREAD = "UpdateReportSetIsRead";
    	private const string FROMID = "@from_id";
		private const string TYPEID = "@typeid";
		private const string TOIDS =  "@to_ids";
		private const string SUBJECT = "@subject";
		private const string CONTENT = "@content";
		private const string SENDTIME = "@send_time";
        private const string BEGINDATE = "@begindate";
		private const string ENDDATE = "@enddate";
		private const string ATTACHMENTID = "@attachmentid";
        private const string REPORTTYPE = "@reporttype";
		private const string THEYEAR = "@theyear";
		private const string THEMONTH = "@themonth";
		private const string THEWEEK = "@theweek";
		private const string THEDAY = "@theday";
		private const string PKID = "@PKID";
		private const string USERID = "@UserID";
		private const string REPORTID = "@ReportID";
		/// <summary>
		/// Written by the query and permission methods on failure, while AddNewReport,
		/// AddNewReportBoard and GetPureReport write the private _error instead.
		/// </summary>
		public string ErrorMessage;
		private string to_ids;
		private string subject;
		private string content;
		private string send_time;
		private string attachmentid;
		private string author;
		/// <summary>
		/// Period fields start as "0", so a report saved without setting them sends "0" for year,
		/// month, week and day.
		/// </summary>
		private string theyear="0";
		private string themonth="0";
		private string theweek="0";
		private string theday="0";
		private int reportid;
		private int typeid;
		private int from_id;
		private int reporttype;
		private int reportstatus;
		string _error="";
		/// <summary>
		/// Used by GetPureReport, which replaces it with a new instance on each call, and by
		/// GetReceiveReports for its final query.
		/// </summary>
		DataAccess access  = new DataAccess();
		public Report()
		{
		}
        public int ReportIDAttribute
		{
			get
			{
				return reportid;
			}
			set
			{
				reportid = value;
			}
		}
        public int TypeIDAttribute
		{
			get
			{
				return typeid;
			}
			set
			{
				typeid = value;
			}
		}
        public int FromIDAttribute
		{
			get
			{
				return from_id;
			}
			set
			{
				from_id = value;
			}
		}
        public int ReportTypeAttribute
		{
			get
			{
				return reporttype;
			}
			set
			{
				reporttype = value;
			}
		}
        public int ReportStatusAttribute
		{
			get
			{
				return reportstatus;
			}
			set
			{
				reportstatus = value;
			}
		}
        public string ToIDSAttribute
		{
			get
			{
				return to_ids;
			}
			set
			{
				to_ids = value;
			}
		}
        public string SubjectAttribute
		{
			get
			{
				return subject;
			}
			set
			{
				subject = value;
			}
		}
        public string ContentAttribute
		{
			get
			{
				return content;
			}
			set
			{
				content = value;
			}
		}
        public string SendTimeAttribute
		{
			get
			{
				return send_time;
			}
			set
			{
				send_time = value;
			}
		}
        public string AuthorAttribute
		{
			get
			{
				return author;
			}
			set
			{
				author = value;
			}
		}
        public string AttachmentIDAttribute
		{
			get
			{
				return attachmentid;
			}
			set
			{
				attachmentid = value;
			}
		}
        /// <summary>
        /// Period values are kept as strings and sent unchanged as NVarChar(50) by AddNewReport;
        /// GetReportsFrom instead parses its own date text into integers.
        /// </summary>
        public string TheYear
		{
			get
			{
				return theyear;
			}
			set
			{
				theyear = value;
			}
		}
        public string TheMonth
		{
			get
			{
				return themonth;
			}
			set
			{
				themonth = value;
			}
		}
        public string TheWeek
		{
			get
			{
				return theweek;
			}
			set
			{
				theweek = value;
			}
		}
        public string TheDay
		{
			get
			{
				return theday;
			}
			set
			{
				theday = value;
			}
		}
		public bool AddNewReport(out int id)
		{
			id = 0;//返回值赋空
			SqlConnection myConnection = new SqlConnection(SystemConfig.ConnectionString);  
			try
			{
				SqlCommand myCommand = new SqlCommand(ADD_NEW_REPORT,myConnection);
				myCommand.CommandType=CommandType.StoredProcedure ;
				myCommand.Parameters.Add(FROMID,SqlDbType.Int);
				myCommand.Parameters.Add(TYPEID,SqlDbType.Int);
				myCommand.Parameters.Add (TOIDS,SqlDbType.NVarChar,255);
				myCommand.Parameters.Add (SUBJECT,SqlDbType.NVarChar,255);
				myCommand.Parameters.Add (CONTENT,SqlDbType.NText);
				myCommand.Parameters.Add (SENDTIME,SqlDbType.SmallDateTime);
				myCommand.Parameters.Add (ATTACHMENTID,SqlDbType.NVarChar,255);
				myCommand.Parameters.Add (THEYEAR,SqlDbType.NVarChar,50);
				myCommand.Parameters.Add (THEMONTH,SqlDbType.NVarChar,50);
				myCommand.Parameters.Add (THEWEEK,SqlDbType.NVarChar,50);
				myCommand.Parameters.Add (THEDAY,SqlDbType.NVarChar,50);
				myCommand.Parameters.Add (PKID,SqlDbType.Int).Direction = ParameterDirection.Output;
				
				myCommand.Parameters[FROMID].Value = from_id ; 
                myCommand.Parameters[TYPEID].Value = typeid;
				myCommand.Parameters[TOIDS].Value = to_ids ; 
				myCommand.Parameters[SUBJECT].Value = subject ; 
				myCommand.Parameters[CONTENT].Value = content ;
				myCommand.Parameters[SENDTIME].Value = send_time ;
				myCommand.Parameters[ATTACHMENTID].Value = attachmentid ;
				myCommand.Parameters[THEYEAR].Value = theyear;
				myCommand.Parameters[THEMONTH].Value = themonth;
				myCommand.Parameters[THEWEEK].Value = theweek;
				myCommand.Parameters[THEDAY].Value = theday;
				myConnection.Open(); 
			    myCommand.ExecuteNonQuery(); 
				// The output value is only available after ExecuteNonQuery has completed, so this
				// read must stay after the execute.
				id = Convert.ToInt32(myCommand.Parameters[PKID].Value);
				return true;
			}
			catch (Exception ex)
			{
				_error = ex.Message;
				return false;
			}
			finally
			{
				myConnection.Close ();
			}
		}
		/// <summary>
		/// Sends only the subject and content fields; the result is just success or failure.
		/// </summary>
		public bool AddNewReportBoard()
		{
			SqlConnection myConnection = new SqlConnection(SystemConfig.ConnectionString);  
			try
			{
				SqlCommand myCommand = new SqlCommand(ADD_NEW_REPORTBOARD,myConnection);
				myCommand.CommandType=CommandType.StoredProcedure ;
				myCommand.Parameters.Add (SUBJECT,SqlDbType.NVarChar,255);
				myCommand.Parameters.Add (CONTENT,SqlDbType.NText);
				myCommand.Parameters.Add(PKID,SqlDbType.Int).Direction = ParameterDirection.Output;
				
				myCommand.Parameters[SUBJECT].Value = subject ; 
				myCommand.Parameters[CONTENT].Value = content ;

				myConnection.Open(); 
			    myCommand.ExecuteNonQuery(); 
				return true;
			}
			catch (Exception ex)
			{
				_error = ex.Message;
				return false;
			}
			finally
			{
				myConnection.Close ();
			}
		}
		
		
		//只取报告本身
        public bool GetPureReport(int nid, string uid)
		{
			access = new DataAccess();
            //权限检查,只有参与人员和上级可以查看
            if (CheckReportPermit(nid, uid))
            {
                // Column order in this SELECT fixes the GetValue indexes below: 0 subject, 1
                // content, 2 send time, 3 attachment ID, 4 sender's name, 5 sender ID.
                string sql = "SELECT a.Subject,a.Content,a.SendTime,a.AttachmentID,(select TrueName from oaUsers as sub where sub.userid=a.FromID) as FromName,a.FromID FROM oaReports a WHERE a.ReportId=" + nid;
                try
                {
                    SqlDataReader rea = access.GetSqlDataReader(sql);

                    // Only the first row is used, and the fields are overwritten only when a row
                    // exists; a missing report returns false and leaves the previous field values
                    // in place.
                    if (rea.Read())
                    {
                        subject = Convert.ToString(rea.GetValue(0));
                        content = Convert.ToString(rea.GetValue(1));
                        send_time = Convert.ToString(rea.GetValue(2));
                        attachmentid = Convert.ToString(rea.GetValue(3));
                        author = Convert.ToString(rea.GetValue(4));
                        from_id = Convert.ToInt32(rea.GetValue(5));
                        rea.Close();
                        return true;
                    }
                    else
                    {
                        rea.Close();
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    _error = ex.Message;
                    return false;
                }
            }
            else
            {
                return false;
            }
		}

        //权限检查
        public bool CheckReportPermit(int nid, string uid)
        {
            SqlParameter[] sqlParms = { new SqlParameter(USERID, SqlDbType.Int) };
            sqlParms[0].Value = uid;

            //判断是否是报告发出人或参与人。如果不是发出人，是否是Toid中之一。
            SqlParameter[] fromParms = { new SqlParameter(USERID, SqlDbType.Int) };
            fromParms[0].Value = uid;
            // The user ID goes in as the @UserID parameter, while nid is concatenated as an
            // integer.
            DataSet ds = GetReportDataSet("SELECT ReportId from oaReports where ReportId=" + nid + " and FromId = " + USERID, fromParms);
            if (ds.Tables[0].Rows.Count > 0)//如果是发出的信息
            {
                return true;
            }
            else
            {
                // userinfos[2] is used as the department code and positionorder as the caller's
                // level in the subordinate query below.
                string[] userinfos = Users.UserGetInfo(uid);
                string positionorder = GetUserPositionOrder(uid);//判断自己级别
                try
                {
                    //找符合条件的人，该人比自己级别低，同部门，该人对自己的日报有权限
                    SqlDataReader sqlReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, "select distinct a.userid from oaUsers a ,oaptpositionuser b ,oaptposition c where a.deptcode=" + userinfos[2] + " and b.positioncode=c.positioncode and b.userid=a.userid and c.positionorder>" + positionorder + " and c.positionorder!='999' order by a.userid  ", sqlParms);
                    string userids = "0";
                    while (sqlReader.Read())
                    {
                        // Each matching user's received IDs arrive as a "0,..." string, so the
                        // list looks like "0,0,12,0,15" before cleanup.
                        userids = userids + ',' + GetReceivedReportIDs(sqlReader.GetValue(0).ToString());
                    }
                    sqlReader.Close();

                    userids = userids + "," + GetReceivedReportIDs(uid);

                    userids = Tools.GetDistValues(userids);

                    foreach (string nstr in userids.Split(','))
                    {
                        // Empty entries are skipped and the match is an exact string comparison,
                        // so for nid 12 only an entry "12" counts, not "112".
                        if (nstr != "" && Convert.ToString(nid) == nstr)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    return false;
                }
            }
        }
		
		//取收到的报告
		public DataSet GetReceiveReports(string uid)
		{
            // Collects report IDs received by the caller and by colleagues in the same department
            // whose position order is larger than the caller's, excluding order 999, then loads
            // those reports.
            string[] userinfos = Users.UserGetInfo(uid);
            string positionorder = GetUserPositionOrder(uid); //得到登陆者的职位级别

            SqlParameter[] sqlParms = { new SqlParameter(USERID, SqlDbType.Int) };
            sqlParms[0].Value = uid;
            //找符合条件的人
            //所有职位级别大且在同部门的员工其可以见到下级的日报
            try
            {
                SqlDataReader sqlReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, "select distinct a.userid from oaUsers a ,oaptpositionuser b ,oaptposition c where a.deptcode=" + userinfos[2] + " and b.positioncode=c.positioncode and b.userid=a.userid and c.positionorder>" + positionorder + " and c.positionorder!='999' order by a.userid  ", sqlParms);

                // Seeding with "0" keeps the IN list below non-empty even when no report matches.
                string userids = "0";
                while (sqlReader.Read())
                {
                    userids = userids + ',' + GetReceivedReportIDs(sqlReader.GetValue(0).ToString());
                }
                sqlReader.Close();
                userids = userids + "," + GetReceivedReportIDs(uid);

                // The joined ID string passes through Tools.GetDistValues before it becomes the IN
                // list.
                userids = Tools.GetDistValues(userids);

                // The CASE maps TypeId 1 to 4 to daily, weekly, monthly and yearly labels; any
                // other TypeId gives a NULL ReportType.
                return access.getDataSet("SELECT a.ReportId,a.Subject,a.Content,a.SendTime,(select TrueName from oaUsers as sub where sub.userid=a.FromId) as FromName ,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers as sub where sub.userid=a.FromId)) as DeptName, ReportType= case a.TypeId when 1 then '日报' when 2 then '周报' when 3 then '月报' when 4 then '年报' end FROM oaReports a where a.ReportId in (" + userids + ")  ORDER BY a.ReportId DESC", "oaReports");
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
		}

        /// <summary>
        /// 查看某人作为接收人的报告，多处用到。
        /// </summary>
        /// <param name="uid">接收人ID</param>
        /// <returns>报告ID</returns>
        public string GetReceivedReportIDs(string uid)
        {
            SqlParameter[] sqlParms = { new SqlParameter(USERID, SqlDbType.Int) };
            sqlParms[0].Value = uid;
            try
            {
                SqlDataReader sqlReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, "SELECT ReportId,ToId FROM oaReports", sqlParms);

                string ids = "0";
                while (sqlReader.Read())
                {
                    //找出这个人能看见的内容，人放在TO_IDS里
                    if (sqlReader.GetValue(1).ToString().Trim() == "所有员工")
                    {
                        ids = ids + "," + sqlReader.GetValue(0).ToString();
                    }
                    else
                    {
                        //筛选搜索
                        foreach (string p in sqlReader.GetValue(1).ToString().Split(','))
                        {
                            // Entries are not trimmed, so a ToId of "3, 5" does not match uid "5".
                            if (uid == p)
                            {
                                ids = ids + "," + sqlReader.GetValue(0).ToString();
                            }
                        }
                    }
                }
                sqlReader.Close();

                return ids;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }
        
        //得到此人最高级别
        public string GetUserPositionOrder(string uid)
        {
            SqlParameter[] sqlParms = { new SqlParameter(USERID, SqlDbType.Int) };
            sqlParms[0].Value = uid; //得到登陆者的职位级别

            string positionorder = "999";
            try
            {
                SqlDataReader sqlReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, "select b.positionorder from oaptposition b inner join oaptpositionuser c on b.positioncode=c.positioncode and c.userid=" + USERID + " order by b.positionorder desc", sqlParms);
                // Rows come back in descending order and each one overwrites the last, so the
                // value kept is the smallest order; for orders 5 and 2 the result is "2".
                while (sqlReader.Read())
                {
                    positionorder = sqlReader.GetValue(0).ToString();
                }
                sqlReader.Close();
                return positionorder;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }

		/// <summary>
		/// 按时间段查看某人的报告。
		/// </summary>
		/// <param name="uid">发送请求的人</param>
		/// <param name="fromid">查看的人</param>
		/// <param name="datestr">报告类型及日期</param>
		/// <returns></returns>
		public DataSet GetReportsFrom(string uid, string fromid, string datestr)
		{
			string[] datess = datestr.Split('-');//2004-1-1

			string strsql = "";

			// Text without a dash has no period part, so no query is built.
			if (datess.Length == 1)
			{
				return null;
			}

			string[] arrfromid = fromid.Split(',');
			List<SqlParameter> parms = new List<SqlParameter>();

			// The RIGHT JOIN to oaUsers keeps the type and period tests in the ON clause, so a
			// selected user with no matching report still gets a row whose report columns are NULL
			// and whose subject shows the not-submitted text.
			string strjoin1 = "ON a.FromId = b.userid ";
			string strjoin2 = "RIGHT JOIN oaUsers b ";
			string strfromids = "";

			// A fromid without a comma is one user and binds a single parameter named @from_id0.
			if (arrfromid.Length == 1) //单人用此语句
			{
				if (!AddIntParameter(parms, FROMID + "0", fromid))
				{
					return null;
				}
				strfromids = " where b.userid = " + FROMID + "0";
			}
			else
			{
				// A "0" is appended before splitting; for input "5,7," this gives "5,7,0" and
				// parameters @from_id0 = 5, @from_id1 = 7, @from_id2 = 0, joined into "b.userid in
				// (@from_id0,@from_id1,@from_id2)".
				fromid = fromid + "0";
				string[] ids = fromid.Split(',');
				string names = "";
				for (int i = 0; i < ids.Length; i++)
				{
					string name = FROMID + i;
					if (!AddIntParameter(parms, name, ids[i]))
					{
						return null;
					}
					names = names + (i > 0 ? "," : "") + name;
				}
				strfromids = " where b.userid in (" + names + ")";
			}

			// Each case reads a fixed number of date parts: year only for 4, year and month for 3,
			// year and week for 2, year, month and day for 1. A type outside 1 to 4 leaves strsql
			// empty.
			switch (datess[0])
			{
				case "4": //年查询
					if (!AddIntParameter(parms, THEYEAR, datess[1]))
					{
						return null;
					}
					strsql = "SELECT a.ReportId, case when a.Subject is null then '报告未交' else a.subject end as subject,a.Content,a.SendTime,b.TrueName as FromName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers as sub where sub.userid=a.FromId)) as DeptName, ReportType= case a.TypeId when 1 then '日报' when 2 then '周报' when 3 then '月报' when 4 then '年报' end FROM oaReports a " + strjoin2 + strjoin1 + " and a.TypeId = " + datess[0] + " and a.TheYear=" + THEYEAR + strfromids + " ORDER BY a.ReportId DESC";
					break;
				case "3": //月查询
					if (!AddIntParameter(parms, THEYEAR, datess[1]) || !AddIntParameter(parms, THEMONTH, datess[2]))
					{
						return null;
					}
					strsql = "SELECT a.ReportId, case when a.Subject is null then '报告未交' else a.subject end as subject,a.Content,a.SendTime,b.TrueName as FromName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers as sub where sub.userid=a.FromId)) as DeptName, ReportType= case a.TypeId when 1 then '日报' when 2 then '周报' when 3 then '月报' when 4 then '年报' end FROM oaReports a " + strjoin2 + strjoin1 + " and a.TypeId = " + datess[0] + " and a.TheYear=" + THEYEAR + " and a.TheMonth= " + THEMONTH + strfromids + "  ORDER BY a.ReportId DESC";
					break;
				case "2": //周查询
					if (!AddIntParameter(parms, THEYEAR, datess[1]) || !AddIntParameter(parms, THEWEEK, datess[2]))
					{
						return null;
					}
					strsql = "SELECT a.ReportId, case when a.Subject is null then '报告未交' else a.subject end as subject,a.Content,a.SendTime,b.TrueName as FromName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers as sub where sub.userid=a.FromId)) as DeptName, ReportType= case a.TypeId when 1 then '日报' when 2 then '周报' when 3 then '月报' when 4 then '年报' end FROM oaReports a " + strjoin2 + strjoin1 + " and a.TypeId = " + datess[0] + " and a.TheYear=" + THEYEAR + " and a.TheWeek= " + THEWEEK + strfromids + "  ORDER BY a.ReportId DESC";
					break;
				case "1": //日报查询
					if (!AddIntParameter(parms, THEYEAR, datess[1]) || !AddIntParameter(parms, THEMONTH, datess[2]) || !AddIntParameter(parms, THEDAY, datess[3]))
					{
						return null;
					}
					strsql = "SELECT a.ReportId, case when a.Subject is null then '报告未交' else a.subject end as subject,a.Content,a.SendTime,b.TrueName as FromName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers as sub where sub.userid=a.FromId)) as DeptName, ReportType= case a.TypeId when 1 then '日报' when 2 then '周报' when 3 then '月报' when 4 then '年报' end FROM oaReports a " + strjoin2 + strjoin1 + " and a.TypeId = " + datess[0] + " and a.TheYear=" + THEYEAR + "  and a.TheMonth=" + THEMONTH + " and a.TheDay=" + THEDAY + strfromids + "  ORDER BY a.ReportId DESC";
					break;
				default:
					break;
			}

			
			try
			{
				return GetReportDataSet(strsql, parms.ToArray());
			}
			catch (Exception ex)
			{
				ErrorMessage = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// Parses text as an int and adds an Int parameter with that value; on a parse failure
		/// nothing is added and false is returned, which callers treat as bad input.
		/// </summary>
		private static bool AddIntParameter(List<SqlParameter> parms, string name, string text)
		{
			int value;
			if (!int.TryParse(text, out value))
			{
				return false;
			}
			SqlParameter p = new SqlParameter(name, SqlDbType.Int);
			p.Value = value;
			parms.Add(p);
			return true;
		}

		/// <summary>
		/// Runs the query through SqlHelper and renames the first result table to "oaReports", so
		/// every caller returns DataSets with the same table name whatever query produced them.
		/// </summary>
		private DataSet GetReportDataSet(string sql, SqlParameter[] parms)
		{
			DataSet ds = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, sql, parms);
			ds.Tables[0].TableName = "oaReports";
			return ds;
		}
		
		//取发出的报告
		public DataSet GetSendReports(string uid)
		{
			SqlParameter[] sqlParms = { new SqlParameter(USERID, SqlDbType.Int) };
			sqlParms[0].Value = uid;
			return GetReportDataSet("SELECT a.ReportId,a.Subject,a.Content,a.SendTime,(select username from oaUsers as sub where sub.userid=a.FromId) as FromName ,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers as sub where sub.userid=a.FromId)) as DeptName,ReportType= case a.TypeId when 1 then '日报' when 2 then '周报' when 3 then '月报' when 4 then '年报' end FROM oaReports a WHERE a.FromId=" + USERID + "  ORDER BY a.ReportId DESC", sqlParms);
		}
        //取发出的报告  根据标题关键字搜索
        public DataSet GetSendReportsBySearch(string notify_subject, string uid)
        {
            SqlParameter[] sqlParms = { new SqlParameter(USERID, SqlDbType.Int) };
            sqlParms[0].Value = uid;
            string strsql = "SELECT a.ReportId,a.Subject,a.Content,a.SendTime,(select username from oaUsers as sub where sub.userid=a.FromId) as FromName ,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers as sub where sub.userid=a.FromId)) as DeptName,ReportType= case a.TypeId when 1 then '日报' when 2 then '周报' when 3 then '月报' when 4 then '年报' end FROM oaReports a WHERE a.FromId=" + USERID;
            // An empty subject skips the filter. A null subject passes this test and the ?? turns
            // it into an empty string, giving LIKE '%%'.
            if (notify_subject != "")
            {
                // Single quotes are doubled before the text goes inside the quoted pattern, so
                // "Q1's plan" becomes "%Q1''s plan%".
                strsql = strsql + " AND Subject LIKE '%" + (notify_subject ?? "").Replace("'", "''") + "%'";
            }
            strsql = strsql + " ORDER BY ReportId DESC";
            try
            {
                return GetReportDataSet(strsql, sqlParms);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }
        //取发出的报告  根据年和月搜索
        public DataSet GetSendReportsByMonth(int year, int month, string uid)
        {
            SqlParameter[] sqlParms = { new SqlParameter(USERID, SqlDbType.Int) };
            sqlParms[0].Value = uid;
            string strsql = "SELECT a.ReportId,a.Subject,a.Content,a.SendTime,(select username from oaUsers as sub where sub.userid=a.FromId) as FromName ,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers as sub where sub.userid=a.FromId)) as DeptName,ReportType= case a.TypeId when 1 then '日报' when 2 then '周报' when 3 then '月报' when 4 then '年报' end FROM oaReports a WHERE a.FromId=" + USERID;
            // The DateTime constructor runs before the try block, so a month outside 1 to 12
            // throws ArgumentOutOfRangeException to the caller instead of returning null.
            DateTime startmonth = new DateTime(year, month, 1);
            // The range is half-open: from the first day of the month up to, but not including,
            // the first day of the next month, so month 12 ends at month 1 of the following year.
            DateTime endmonth = startmonth.AddMonths(1);

            strsql = strsql + "AND a.SendTime>='" + startmonth.ToString("yyyy-MM-dd") + "' AND a.SendTime<'" + endmonth.ToString("yyyy-MM-dd") + "'";

            strsql = strsql + " ORDER BY ReportId DESC";
            try
            {
                return GetReportDataSet(strsql, sqlParms);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return null;
            }
        }
		/// <summary>
		/// Compares the smallest position order held by user fid with the smallest order found
		/// among users whose DeptCode equals sid; both parameters are reused to hold those orders.
		/// 999 stands for no position, so a stored order of 999 counts the same as none. With
		/// orders 2 and 3 the result is true, and equal orders also return true.
		/// </summary>
		public bool CheckPermit(int fid, int sid)
		{
			//取fid的PositionCode
            DataAccess dal = new DataAccess();
			SqlDataReader dr = dal.GetSqlDataReader("SELECT   TOP 1  p.PositionOrder  FROM      oaptPositionUser AS u INNER JOIN                 oaptPosition AS p ON p.PositionCode = u.PositionCode WHERE   (u.UserID = "+fid.ToString()+" ) ORDER BY p.PositionOrder ");
			if(dr.Read())
			{
				fid = Convert.ToInt32(dr.GetValue(0));
			}
			else
			{
				fid = 999;
			}
			dal.Close(); 
			dr = dal.GetSqlDataReader("SELECT   TOP 1  p.PositionOrder  FROM      oaptPositionUser AS u INNER JOIN                 oaptPosition AS p ON p.PositionCode = u.PositionCode WHERE  u.userid in (select UserID from oaUsers where DeptCode = "+sid.ToString()+" ) ORDER BY p.PositionOrder");
			if(dr.Read())
			{
				sid = Convert.ToInt32(dr.GetValue(0));
			}
			else
			{
				sid = 999;
			}
			dr.Close(); 
			dal.Close(); 

			// A side with no position loses to one that has a position, and when neither has one
			// the result is false.
			if ( fid == 999 && sid != 999)
			{
				return false;
			}
			if ( sid == 999 && fid != 999)
			{
				return true;
			}
			if (sid == 999 && fid == 999)
			{
				return false;
			}
			if (fid <= sid)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// Same ranking as CheckPermit, but sid is a second user rather than a department, and the
		/// comparison is strict, so two different users with equal orders get false. A user
		/// compared with themself returns true before any query runs.
		/// </summary>
		public bool CheckUserPermit(int fid, int sid)
		{
			if (fid == sid)
			{
				return true;
			}
			//取fid的PositionCode
			DataAccess dal = new DataAccess();
			SqlDataReader dr = dal.GetSqlDataReader("SELECT   TOP 1  p.PositionOrder  FROM      oaptPositionUser AS u INNER JOIN                 oaptPosition AS p ON p.PositionCode = u.PositionCode WHERE   (u.UserID = "+fid.ToString()+" ) ORDER BY p.PositionOrder ");
			if(dr.Read())
			{
				fid = Convert.ToInt32(dr.GetValue(0));
			}
			else
			{
				fid = 999;
			}
			dal.Close(); 
			dr = dal.GetSqlDataReader("SELECT   TOP 1  p.PositionOrder  FROM      oaptPositionUser AS u INNER JOIN                 oaptPosition AS p ON p.PositionCode = u.PositionCode WHERE   (u.UserID = "+sid.ToString()+" ) ORDER BY p.PositionOrder ");
			if(dr.Read())
			{
				sid = Convert.ToInt32(dr.GetValue(0));
			}
			else
			{
				sid = 999;
			}
			dr.Close(); 
			dal.Close(); 

			if ( fid == 999 && sid != 999)
			{
				return false;
			}
			if ( sid == 999 && fid != 999)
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
       //返回该作者是否有未读的报告记录（最多为1）
        public int GetReportCount(int usrid)
        {
            int count = 0;
            string fsql = "SELECT Top 1 ReportID FROM oaReportStep WHERE ReportAuthorID=" + usrid + " and isread=0" ;
            DataTable dt = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, fsql).Tables[0];
            count= dt.Rows.Count;
            dt.Dispose();
            return count;
        }
    }
}
