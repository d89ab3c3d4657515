/*
 * Reads and writes office documents and their routing steps in a SQL Server database, where each
 * oaDocuments row (alias a) joins to oaDocumentStep rows (alias b) by DocumentID. The private
 * fields hold one document record. AddNewDocument inserts that record through a stored procedure,
 * and the GetDocument, GetDocumentInfo and GetDocumentByID loaders fill it from a found row. The
 * listing methods form sent, received and manage families, each with plain, by-month and by-title
 * variants, and static Count methods repeat the same WHERE filters so page totals line up. String
 * arguments pass through SqlText or SqlNumber before being spliced into SQL text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Documents
{
	/// <summary>
	/// Document 的摘要说明。
	/// </summary>
	public class Document
	{
		/// <summary>
		/// Stored procedure names for AddNewDocument, DelDocumentByDocIDS, GetDocumentID,
		/// GetDocumentByID and SetIsRead. The parameter-name constants below must match the
		/// parameters those procedures declare.
		/// </summary>
		private const string ADD_NEW_DOCUMENT = "AddNewDocument";
		private const string DEL_DOCUMENT_BY_DOCID = "DelDocumentByDocID";
		private const string GET_MAX_DOCUMENTID_BY_USERID = "GetMaxDocumentIDByUserID";
		private const string GET_DOCUMENT_BY_DOCUMENTID = "GetDocumentByDocumentID";
		private const string UPDATE_DOCUMENT_SET_ISREAD = "UpdateDocumentSetIsRead";
		private const string FROMID = "@fromid";
		private const string TOIDS = "@toids";
		private const string SUBJECT = "@subject";
		private const string CONTENT = "@content";
		private const string SENDTIME = "@sendtime";
		private const string BEGINDATE = "@begindate";
		private const string ENDDATE = "@enddate";
		private const string ATTACHMENTID = "@attachmentid";
		private const string DOCUMENTTYPE = "@documenttype";
		private const string DOCUMENTSTATUS = "@documentstatus";
		private const string REPLYNUM = "@replynum";
		private const string ISDEPT = "@isdept";
		private const string PKID = "@PKID";
		private const string USERID = "@UserID";
		private const string DOCUMENTID = "@DocumentID";
		private const string ISMEETING = "@IsMeeting";
		/// <summary>
		/// The paged list methods pass TABLENAME, COLUMNS, FIELDKEY, DESC and DISTINCT unchanged to
		/// DataAccess.RunProcPageList. The aliases a and b defined here are the ones every paged
		/// WHERE fragment below refers to, so renaming an alias means editing those filter strings
		/// too.
		/// </summary>
		private const string TABLENAME = "oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID";
		private const string COLUMNS = "b.DocumentStepID, b.UserID, b.BeginTime, a.DocumentID, b.DeptType, b.DeptID, b.SenderID, b.DeptName, b.UserName, a.Subject, a.DocumentType,b.StepStatus";
		/// <summary>
		/// Compared with COLUMNS, this list adds b.ToIDS and b.StepType and drops b.DeptType and
		/// b.DeptID. Only the three paged GetReceiveDocuments overloads use it.
		/// </summary>
		private const string RECEIVE_COLUMNS = "a.DocumentID,a.Subject,a.DocumentType,b.DocumentStepID,b.UserID,b.BeginTime,b.SenderID,b.ToIDS,b.StepType,b.StepStatus,b.UserName,b.DeptName";
		private const string FIELDKEY = "DocumentStepID";
		private const string DESC = "0";
		private const string DISTINCT = "1";
		/// <summary>
		/// These fields form one document record: AddNewDocument reads them and the loaders
		/// overwrite them. GetDocument sets six of them and the other loaders set ten, so any field
		/// a loader skips keeps whatever value it had before.
		/// </summary>
		private int documentid;
		private int fromid;
		private int documenttype;
		private int documentstatus;
		private int isdept;
		private int ismeeting;
		private string toids;
		private string subject;
		private string content;
		private string attachmentid;
		private string options;
		private DateTime sendtime;
		private DateTime begindate;
		private DateTime enddate;
		/// <summary>
		/// Holds the DataAccess created by the latest method that uses it. Each such method assigns
		/// a fresh instance instead of reusing the previous one.
		/// </summary>
		DataAccess access;
		/// <summary>
		/// Several instance methods store the caught exception's message here before returning
		/// false, 0 or null. A successful call does not clear it, so it can hold a message from an
		/// earlier failure.
		/// </summary>
		private string _error = "";

		public Document()
		{
		}

		public int DocumentIDAttribute
		{
			get{return documentid;}
			set{documentid = value;}
		}

		public int FromIDAttribute
		{
			get{return fromid;}
			set{fromid = value;}
		}

		public int DocumentTypeAttribute
		{
			get{return documenttype;}
			set{documenttype = value;}
		}

		public int DocumentStatusAttribute
		{
			get{return documentstatus;}
			set{documentstatus = value;}
		}

		public string ToIDSAttribute
		{
			get{return toids;}
			set{toids = value;}
		}

		public string SubjectAttribute
		{
			get{return subject;}
			set{subject = value;}
		}

		public string ContentAttribute
		{
			get{return content;}
			set{content = value;}
		}

		public DateTime SendTimeAttribute
		{
			get{return sendtime;}
			set{sendtime = value;}
		}

		public DateTime BeginDateAttribute
		{
			get{return begindate;}
			set{begindate = value;}
		}

		public DateTime EndDateAttribute
		{
			get{return enddate;}
			set{enddate = value;}
		}

		public string AttachmentIDAttribute
		{
			get{return attachmentid;}
			set{attachmentid = value;}
		}

		public string OptionsAttribute
		{
			get{return options;}
			set{options = value;}
		}

		public int IsDeptAttribute
		{
			get{return isdept;}
			set{isdept = value;}
		}

		public int IsMeetingAttribute
		{
			get{return ismeeting;}
			set{ismeeting = value;}
		}

		/// <summary>
		/// Doubles every single quote so the value cannot close the surrounding SQL string literal:
		/// O'Neil becomes O''Neil. A null value becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Only a value that parses as an int reaches the SQL, re-printed with invariant digits:
		/// "42" stays 42 and "-3" stays -3. Any other value becomes 0, including "4x", null and
		/// "3000000000" (outside the int range). A bad user or type argument therefore filters on 0
		/// rather than throwing.
		/// </summary>
		private static string SqlNumber(string value)
		{
			int number;
			return int.TryParse(value, out number) ? number.ToString(System.Globalization.CultureInfo.InvariantCulture) : "0";
		}

		public bool AddNewDocument(out int id)
		{
			// Giving the out parameter a value first means it is 0 if anything throws before the
			// output parameter is read.
			id = 0;
			// The connection is created outside the try so that finally can reach it. Closing a
			// SqlConnection that never opened does nothing.
			SqlConnection conn = new SqlConnection(SystemConfig.ConnectionString);

			try
			{
				SqlCommand cmd = new SqlCommand(ADD_NEW_DOCUMENT, conn);
				cmd.CommandType = CommandType.StoredProcedure;
				// The types and sizes must agree with the AddNewDocument procedure. The three
				// dates are SmallDateTime, so sendtime, begindate and enddate must be assigned
				// first: an unset DateTime lies outside that type's range, the call throws, and
				// the method returns false.
				cmd.Parameters.Add(FROMID,SqlDbType.Int);
				cmd.Parameters.Add(TOIDS,SqlDbType.NVarChar,255);
				cmd.Parameters.Add(SUBJECT,SqlDbType.NVarChar,255);
				cmd.Parameters.Add(CONTENT,SqlDbType.NText);
				cmd.Parameters.Add(SENDTIME,SqlDbType.SmallDateTime);
				cmd.Parameters.Add(BEGINDATE,SqlDbType.SmallDateTime);
				cmd.Parameters.Add(ENDDATE,SqlDbType.SmallDateTime);
				cmd.Parameters.Add(ATTACHMENTID,SqlDbType.NVarChar,255);
				cmd.Parameters.Add(DOCUMENTTYPE,SqlDbType.Int);
				cmd.Parameters.Add(DOCUMENTSTATUS,SqlDbType.Int);
				cmd.Parameters.Add(REPLYNUM,SqlDbType.Int);
				cmd.Parameters.Add(ISDEPT,SqlDbType.Int);
				cmd.Parameters.Add(ISMEETING,SqlDbType.Int);
				// The procedure writes the new document's key into @PKID, which is read only after
				// ExecuteNonQuery returns.
				cmd.Parameters.Add(PKID,SqlDbType.Int).Direction = ParameterDirection.Output;

				cmd.Parameters[FROMID].Value = fromid;
				cmd.Parameters[TOIDS].Value = toids;
				cmd.Parameters[SUBJECT].Value = subject;
				cmd.Parameters[CONTENT].Value = content;
				cmd.Parameters[SENDTIME].Value = sendtime;
				cmd.Parameters[BEGINDATE].Value = begindate;
				cmd.Parameters[ENDDATE].Value = enddate;
				cmd.Parameters[ATTACHMENTID].Value = attachmentid;
				cmd.Parameters[DOCUMENTTYPE].Value = documenttype;
				cmd.Parameters[DOCUMENTSTATUS].Value = documentstatus;
				// A new document always starts with a reply count of zero.
				cmd.Parameters[REPLYNUM].Value = 0;
				cmd.Parameters[ISDEPT].Value = isdept;
				cmd.Parameters[ISMEETING].Value = ismeeting;

				conn.Open();
				cmd.ExecuteNonQuery();
				// If the procedure leaves @PKID as DBNull, Convert.ToInt32 throws, the catch
				// returns false, and id stays 0.
				id = Convert.ToInt32(cmd.Parameters[PKID].Value);
				return true;
			}
			catch(Exception ex)
			{
				_error = ex.Message;
				return false;
			}
			finally
			{
				// finally runs after either return, so the connection closes on success and on
				// failure.
				conn.Close();
			}
		}

		/// <summary>
		/// Returns the first column of the first row from GET_MAX_DOCUMENTID_BY_USERID for user
		/// uid. It returns 0 in three cases: no row comes back, the value is DBNull (Convert throws
		/// and the catch handles it), or any database error occurs. A 0 result alone cannot tell
		/// these apart, though errors also set _error.
		/// </summary>
		public int GetDocumentID(int uid)
		{
			SqlDataReader myReader = null;
			SqlParameter[] parms ={new SqlParameter(USERID,SqlDbType.Int)};
			parms[0].Value = uid;
			try
			{
				myReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.StoredProcedure,
					                                 GET_MAX_DOCUMENTID_BY_USERID,parms);
				if(myReader.Read())
				{
					return Convert.ToInt32(myReader.GetValue(0));
				}
				else
				{
					return 0;
				}
				
			}
			catch( Exception ex )
			{
				_error = ex.Message;
				return 0;
			}
			finally
			{
				// The reader is disposed only after the return value has already been computed
				// inside try.
				if(myReader != null)
					myReader.Dispose();
			}
		}

		#region 自动方法 GetDocumentByDateSearch
		/// <summary>
		/// Introduction ： 根据发文时间段返回记录集
		/// </summary>
		/// <returns>返回记录集</returns>
		public DataSet GetDocumentByDateSearch(string p1 , string p2)
		{
			// p1 is compared with CONVERT(char(7), a.SendTime, 20), which yields the year-month
			// part of the send time in yyyy-mm form. Text in any other shape matches nothing. Rows
			// return in a table named oaDocuments, newest send time first.
			access = new DataAccess();
			// The CASE columns turn codes into display text. DocumentType 0 becomes 发送 and 1
			// becomes 分发; any other type gives NULL. DocumentStatus 0, 1 and 2 become 未读 (wrapped
			// in HTML font markup), 已回复 and 已转发, and anything else becomes 不可识别.
			string commandtext = "SELECT DocumentStepID,a.DocumentID,Subject,FromID,UserID,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=a.fromid)) as DeptName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=b.userid)) as ToDept,(select truename from oaUsers where oaUsers.userid=a.fromid) as FromName,(select username from oaUsers where oaUsers.userid=b.userid) as ToName,SendTime,Type = CASE DocumentType WHEN 0 THEN '发送' WHEN 1 THEN '分发' END,Status = CASE DocumentStatus WHEN 0 THEN '<font color=blue>未读</font>' WHEN 1 THEN '已回复' WHEN 2 THEN '已转发' ELSE '不可识别' END FROM oaDocuments a,oaDocumentStep b WHERE a.DocumentID=b.DocumentID AND  CONVERT(char(7), a.SendTime, 20)='" + SqlText(p1) + "' ORDER BY a.SendTime DESC";
			try{
				return(access.getDataSet(commandtext , "oaDocuments"));
			}
			catch(Exception ex){
				_error = ex.Message;
				return null;
			}
			finally{
				// The DataAccess is disposed whether the query returned or threw.
				access.Dispose();
			}
		}
		#endregion

		#region 自动方法 GetDocumentByTitleSearch
		/// <summary>
		/// Introduction ： 根据标题返回记录集
		/// </summary>
		/// <returns>返回记录集</returns>
		public DataSet GetDocumentByTitleSearch(string p1 , string p2)
		{
			access = new DataAccess();
			// Uses the same projection as the date search but filters by subject substring: p1
			// "plan" matches any subject containing plan anywhere. SqlText does not escape the
			// LIKE wildcards % and _, so they keep their pattern meaning inside p1.
			string commandtext = "SELECT DocumentStepID,a.DocumentID,Subject,FromID,UserID,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=a.fromid)) as DeptName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=b.userid)) as ToDept,(select truename from oaUsers where oaUsers.userid=a.fromid) as FromName,(select username from oaUsers where oaUsers.userid=b.userid) as ToName,SendTime,Type = CASE DocumentType WHEN 0 THEN '发送' WHEN 1 THEN '分发' END,Status = CASE DocumentStatus WHEN 0 THEN '<font color=blue>未读</font>' WHEN 1 THEN '已回复' WHEN 2 THEN '已转发' ELSE '不可识别' END FROM oaDocuments a,oaDocumentStep b WHERE a.DocumentID=b.DocumentID AND a.Subject LIKE '%" + SqlText(p1) + "%' ORDER BY a.SendTime DESC";
			try{
				return(access.getDataSet(commandtext , "oaDocuments"));
			}
			catch(Exception ex){
				_error = ex.Message;
				return null;
			}
		}
		#endregion

		/// <summary>
		/// Lists every active distributed step (DocumentType 1, b.IsActive 1) for all users,
		/// highest step ID first. Status here comes from the document-level DocumentStatus.
		/// </summary>
		public DataSet GetDispenseDocuments()
		{
			access = new DataAccess();
			try
			{
				return access.getDataSet("SELECT a.DocumentID,DocumentStepID,Subject,FromID,UserID,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers as sub where sub.userid=a.fromid)) as DeptName,(select truename from oaUsers where oaUsers.userid=a.fromid) as FromName,SendTime,Type = CASE a.DocumentType WHEN 0 THEN '发送' WHEN 1 THEN '分发' END,Status = CASE DocumentStatus WHEN 0 THEN '<font color=blue>未读</font>' WHEN 1 THEN '已回复' WHEN 2 THEN '已转发' ELSE '不可识别' END FROM oaDocuments a,oaDocumentStep b WHERE a.DocumentID=b.DocumentID AND a.DocumentType=1 AND b.IsActive=1 ORDER BY DocumentStepID DESC");
			}
			catch(Exception ex)
			{
				_error = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// The per-user form adds b.UserID = uid, takes Status from the step's own StepStatus, and
		/// orders by send time. Because uid is an int, the concatenation can only insert a number.
		/// </summary>
		public DataSet GetDispenseDocuments(int uid)
		{
			access = new DataAccess();
			try
			{
                return access.getDataSet("SELECT a.DocumentID,DocumentStepID,Subject,FromID,UserID,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers as sub where sub.userid=a.fromid)) as DeptName,(select truename from oaUsers where oaUsers.userid=a.fromid) as FromName,SendTime,Type = CASE a.DocumentType WHEN 0 THEN '发送' WHEN 1 THEN '分发' END,Status = CASE StepStatus WHEN 0 THEN '<font color=blue>未读</font>' WHEN 1 THEN '已回复' WHEN 2 THEN '已转发' ELSE '不可识别' END FROM oaDocuments a,oaDocumentStep b WHERE a.DocumentID=b.DocumentID AND a.DocumentType=1 AND b.UserID=" + uid + " AND b.IsActive=1 ORDER BY a.SendTime DESC");
			}
			catch(Exception ex)
			{
				_error = ex.Message;
				return null;
			}
		}

        /// <summary>
        /// 分页得到已发送的文件列表
        /// </summary>
        public DataSet GetSentDocuments(string usrid , int pagesize , int pageindex , string type)
        {
            // The filter keeps steps whose IsKill and StepType are both 0 or both 1; for example,
            // IsKill 0 with StepType 1 is excluded. It also requires SenderID to equal usrid.
            // GetSentDocumentCount(usrid, type) builds the same condition, so the two must change
            // together for page counts to match.
            access = new DataAccess();
            
            //查找
            return access.RunProcPageList(TABLENAME , COLUMNS , pagesize , pageindex , FIELDKEY , DESC , DISTINCT , 
                " a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND b.SenderID=" + SqlNumber(usrid));
		}
        
        /// <summary>
        /// 按月份查询已发送的文件列表
        /// </summary>
        public DataSet GetSentDocuments(DateTime sltdate , string usrid , int pagesize , int pageindex , string type)
        {
            // datediff by month returning 0 keeps steps whose BeginTime falls in the same calendar
            // month as sltdate, whatever the day. sltdate.ToString() follows the current culture,
            // so the server must be able to read that text as a date.
            access = new DataAccess();
            
            //查找
            return access.RunProcPageList(TABLENAME , COLUMNS , pagesize , pageindex , FIELDKEY , DESC , DISTINCT , 
                " a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND b.SenderID=" + SqlNumber(usrid) + " AND datediff([month],b.BeginTime,'" + sltdate.ToString() + "')=0");
        }
		
        /// <summary>
        /// 按标题查询已发送的文件
        /// </summary>
        public DataSet GetSentDocuments(string slttitle , string usrid , int pagesize , int pageindex , string type)
        {
            // Adds a subject substring match to the sent filter. Its count partner is
            // GetSentDocumentCount(slttitle, usrid, type).
            access = new DataAccess();
            
            //查找
            return access.RunProcPageList(TABLENAME , COLUMNS , pagesize , pageindex , FIELDKEY , DESC , DISTINCT , 
                " a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND b.SenderID=" + SqlNumber(usrid) + " AND a.Subject LIKE '%" + SqlText(slttitle) + "%'");
        }
        
        /// <summary>
        /// 返回已发送的文件总数
        /// </summary>
        public static int GetSentDocumentCount(string usrid , string type)
        {
            // COUNT(*) counts joined step rows, so a document with two matching steps adds two.
            string sentCommandText = "SELECT COUNT(*) FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND b.SenderID=" + SqlNumber(usrid);
			SqlDataReader sentReader = null;
			try
			{
				sentReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,sentCommandText);
				// Any failure, such as a lost connection, returns 0, exactly like an empty result.
				// Being static, these count methods cannot record the message in _error.
				if ( sentReader.Read() ) { return sentReader.GetInt32(0); }
				else { return 0; }
			}
			catch ( Exception )
			{
				return 0;
			}
			finally
			{
				if ( sentReader != null )
					sentReader.Dispose();
			}
        }
        
        /// <summary>
        /// 按月份返回已发送的文件总数
        /// </summary>
        public static int GetSentDocumentCount(DateTime sltdate , string usrid , string type)
        {
            // The month clause and its culture-formatted date must stay identical to
            // GetSentDocuments(sltdate, usrid, pagesize, pageindex, type).
            string sentCommandText = "SELECT COUNT(*) FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND b.SenderID=" + SqlNumber(usrid) + " AND datediff([month],b.BeginTime,'" + sltdate.ToString() + "')=0";
            SqlDataReader sentReader = null;
			try
			{
				sentReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,sentCommandText);
				if ( sentReader.Read() ) { return sentReader.GetInt32(0); }
				else { return 0; }
			}
			catch ( Exception )
			{
				return 0;
			}
			finally
			{
				if ( sentReader != null )
					sentReader.Dispose();
			}
        }

        /// <summary>
        /// 按标题返回已发送的文件总数
        /// </summary>
        public static int GetSentDocumentCount(string slttitle , string usrid , string type)
        {
            // Mirrors the filter of GetSentDocuments(slttitle, usrid, pagesize, pageindex, type).
            string sentCommandText = "SELECT COUNT(*) FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND b.SenderID=" + SqlNumber(usrid) + " AND a.Subject LIKE '%" + SqlText(slttitle) + "%'";
            SqlDataReader sentReader = null;
			try
			{
				sentReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,sentCommandText);
				if ( sentReader.Read() ) { return sentReader.GetInt32(0); }
				else { return 0; }
			}
			catch ( Exception )
			{
				return 0;
			}
			finally
			{
				if ( sentReader != null )
					sentReader.Dispose();
			}
        }
        
        /// <summary>
        /// 通过过指定的用户ID得到、通过过指定的文件类型得到指定的文件列表
        /// 一共有三种文件类型，会议通知，一发多办，一对一传阅
        /// </summary>
        public DataSet GetReceiveDocuments(string usrid , string doctype , int pagesize , int pageindex)
        {
            // doctype selects the extra condition. "meet" keeps meeting documents of any type,
            // "dispense" keeps DocumentType 1 steps with StepType 0, and any other value, null
            // included, keeps DocumentType 0. The base filter keeps steps addressed to usrid,
            // excluding steps the user sent to themselves and documents whose FromID is 0.
            access = new DataAccess();
            string doccon = "";
            if(doctype == "meet")
               doccon = " AND a.IsMeeting=1";
            else if(doctype == "dispense")
               doccon = " AND a.DocumentType=1 AND b.StepType=0";
            else
               doccon = " AND a.DocumentType=0";

            //查找
            return access.RunProcPageList(TABLENAME , RECEIVE_COLUMNS , pagesize , pageindex , FIELDKEY , DESC , DISTINCT , 
                " b.SenderID<>b.UserID AND a.DocumentID=b.DocumentID AND b.UserID=" + SqlNumber(usrid) + " AND a.FromID<>0 " + doccon);
        }

        /// <summary>
        /// Adds the calendar-month condition on BeginTime. Its count partner is
        /// GetReceiveDocumentCount(sltdate, usrid, doctype).
        /// </summary>
        public DataSet GetReceiveDocuments(DateTime sltdate , string usrid , string doctype , int pagesize , int pageindex)
        {
            access = new DataAccess();
            string doccon = "";
            if(doctype == "meet")
               doccon = " AND a.IsMeeting=1";
            else if(doctype == "dispense")
               doccon = " AND a.DocumentType=1 AND b.StepType=0";
            else
               doccon = " AND a.DocumentType=0";

            //查找
            return access.RunProcPageList(TABLENAME , RECEIVE_COLUMNS , pagesize , pageindex , FIELDKEY , DESC , DISTINCT , 
                " b.SenderID<>b.UserID AND a.DocumentID=b.DocumentID AND b.UserID=" + SqlNumber(usrid) + " AND a.FromID<>0 " + doccon + " AND datediff([month],b.BeginTime,'" + sltdate.ToString() + "')=0");
        }
        
        /// <summary>
        /// Adds the subject substring condition. Its count partner is
        /// GetReceiveDocumentCount(slttitle, usrid, doctype).
        /// </summary>
        public DataSet GetReceiveDocuments(string slttitle , string usrid , string doctype , int pagesize , int pageindex)
        {
            access = new DataAccess();
            string doccon = "";
            if(doctype == "meet")
               doccon = " AND a.IsMeeting=1";
            else if(doctype == "dispense")
               doccon = " AND a.DocumentType=1 AND b.StepType=0";
            else
               doccon = " AND a.DocumentType=0";

            //查找
            return access.RunProcPageList(TABLENAME , RECEIVE_COLUMNS , pagesize , pageindex , FIELDKEY , DESC , DISTINCT , 
                " b.SenderID<>b.UserID AND a.DocumentID=b.DocumentID AND b.UserID=" + SqlNumber(usrid) + " AND a.FromID<>0 " + doccon + " AND a.Subject LIKE '%" + SqlText(slttitle) + "%'");
        }

        /// <summary>
        /// 返回指定用户ID、指定传递类型的邮件总数
        /// </summary>
        public static int GetReceiveDocumentCount(string usrid , string doctype)
        {
            // This branching copies the paged lists so that counts and pages agree. A new doctype
            // value has to be added to all six receive methods that branch this way.
            string doccon = "";
            if(doctype == "meet")
               doccon = " AND a.IsMeeting=1";
            else if(doctype == "dispense")
               doccon = " AND a.DocumentType=1 AND b.StepType=0";
            else
               doccon = " AND a.DocumentType=0";

            string receiveCommandText = "SELECT COUNT(*) FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE b.SenderID<>b.UserID AND a.DocumentID=b.DocumentID AND b.UserID=" + SqlNumber(usrid) + " AND a.FromID<>0 " + doccon;
            SqlDataReader receiveReader = null;
            try
            {
                receiveReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,receiveCommandText);
                if(receiveReader.Read())
                {
                    return receiveReader.GetInt32(0);
                }
                else
                    return 0;
            }
            catch(Exception)
            {
                return 0;
            }
            finally
            {
                if(receiveReader != null)
                    receiveReader.Dispose();
            }
        }
        
        /// <summary>
        /// 按月份返回已接收的文件总数
        /// </summary>
        public static int GetReceiveDocumentCount(DateTime sltdate , string usrid , string doctype)
        {
            // Count partner of the month-limited paged received list; its date clause must match
            // that list's.
            string doccon = "";
            if(doctype == "meet")
                doccon = " AND a.IsMeeting=1";
            else if(doctype == "dispense")
                doccon = " AND a.DocumentType=1 AND b.StepType=0";
            else
                doccon = " AND a.DocumentType=0";

            string receiveCommandText = "SELECT COUNT(*) FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE b.SenderID<>b.UserID AND a.DocumentID=b.DocumentID AND b.UserID=" + SqlNumber(usrid) + " AND a.FromID<>0 " + doccon + " AND datediff([month],b.BeginTime,'" + sltdate.ToString() + "')=0";
            SqlDataReader receiveReader = null;
            try
            {
                receiveReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,receiveCommandText);
                if(receiveReader.Read())
                {
                    return receiveReader.GetInt32(0);
                }
                else
                    return 0;
            }
            catch(Exception)
            {
                return 0;
            }
            finally
            {
                if(receiveReader != null)
                    receiveReader.Dispose();
            }
        }
        
        /// <summary>
        /// 按标题返回已接收的文件总数
        /// </summary>
        public static int GetReceiveDocumentCount(string slttitle , string usrid , string doctype)
        {
            // Count partner of the title-limited paged received list.
            string doccon = "";
            if(doctype == "meet")
               doccon = " AND a.IsMeeting=1";
            else if(doctype == "dispense")
               doccon = " AND a.DocumentType=1 AND b.StepType=0";
            else
               doccon = " AND a.DocumentType=0";

            string receiveCommandText = "SELECT COUNT(*) FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE b.SenderID<>b.UserID AND a.DocumentID=b.DocumentID AND b.UserID=" + SqlNumber(usrid) + " AND a.FromID<>0 " + doccon + " AND a.Subject LIKE '%" + SqlText(slttitle) + "%'";
            SqlDataReader receiveReader = null;
            try
            {
                receiveReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,receiveCommandText);
                if(receiveReader.Read())
                {
                    return receiveReader.GetInt32(0);
                }
                else
                    return 0;
            }
            catch(Exception)
            {
                return 0;
            }
            finally
            {
                if(receiveReader != null)
                    receiveReader.Dispose();
            }
        }
		
        /// <summary>
        /// 通过过指定的用户ID得到、通过过指定的文件类型得到指定的文件列表
        /// 一共有三种文件类型，会议通知，一发多办，一对一传阅
        /// </summary>
        public DataSet GetReceiveDocuments(string usrid , string doctype)
		{
			// This unpaged list always requires DocumentType 0, and doctype only adds IsMeeting=1
			// for "meet". A "dispense" argument therefore returns the same rows as any value other
			// than "meet". Rows come newest BeginTime first, and the method returns null on any
			// exception without setting _error.
			string doccon = "";
			if(doctype == "meet")
				doccon = " AND IsMeeting=1";
			string commandtext = "SELECT a.DocumentID,a.Subject,b.DocumentStepID,b.UserID,b.BeginTime,b.SenderID,b.ToIDS,b.StepType,b.StepStatus,b.UserName,b.DeptName FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE b.SenderID<>b.UserID AND a.DocumentID=b.DocumentID AND b.UserID=" + SqlNumber(usrid) + " AND a.DocumentType=0 AND a.FromID<>0 " + doccon + " ORDER BY b.BeginTime DESC";
			try
			{
				return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,commandtext);
			}
			catch(Exception)
			{
				return null;
			}
		}

        /// <summary>
        /// Same as the unpaged received list, limited to steps that began in sltdate's calendar
        /// month.
        /// </summary>
        public DataSet GetReceiveDocuments(DateTime sltdate ,string usrid , string doctype)
        {
            string doccon = "";
			if(doctype == "meet")
				doccon = " AND IsMeeting=1";
			string commandtext = "SELECT a.DocumentID,a.Subject,b.DocumentStepID,b.UserID,b.BeginTime,b.SenderID,b.ToIDS,b.StepType,b.StepStatus,b.UserName,b.DeptName FROM oaDocuments a,oaDocumentStep b WHERE b.SenderID<>b.UserID AND a.DocumentID=b.DocumentID AND b.UserID=" + SqlNumber(usrid) + " AND a.DocumentType=0 AND a.FromID<>0 " + doccon + " AND datediff([month],b.BeginTime,'" + sltdate.ToString() + "')=0 ORDER BY b.BeginTime DESC";
			try
			{
				return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,commandtext);
			}
			catch(Exception)
			{
				return null;
			}
        }
        
        /// <summary>
        /// Same as the unpaged received list, limited to subjects containing slttitle.
        /// </summary>
        public DataSet GetReceiveDocuments(string slttitle ,string usrid , string doctype)
        {
            string doccon = "";
			if(doctype == "meet")
				doccon = " AND IsMeeting=1";
			string commandtext = "SELECT a.DocumentID,a.Subject,b.DocumentStepID,b.UserID,b.BeginTime,b.SenderID,b.ToIDS,b.StepType,b.StepStatus,b.UserName,b.DeptName FROM oaDocuments a,oaDocumentStep b WHERE b.SenderID<>b.UserID AND a.DocumentID=b.DocumentID AND b.UserID=" + SqlNumber(usrid) + " AND a.DocumentType=0 AND a.FromID<>0 " + doccon + " AND a.Subject LIKE '%" + SqlText(slttitle) + "%' ORDER BY b.BeginTime DESC";
			try
			{
				return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,commandtext);
			}
			catch(Exception)
			{
				return null;
			}
        }
		/// <summary>
		/// Applies the sent filter without any SenderID condition, so it covers every sender's
		/// steps. Its count partner is GetManageDocumentCount(type).
		/// </summary>
		public DataSet GetManageDocuments(int pagesize , int pageindex , string type)
        {
            access = new DataAccess();
            
            //查找
            return access.RunProcPageList(TABLENAME , COLUMNS , pagesize , pageindex , FIELDKEY , DESC , DISTINCT , 
                " a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1))");
		}

        /// <summary>
        /// 按月份查询已完成的文件列表
        /// </summary>
        public DataSet GetManageDocuments(DateTime sltdate , int pagesize , int pageindex , string type)
        {
            // Its count partner is GetManageDocumentCount(sltdate, type), which uses the same
            // month clause.
            access = new DataAccess();
            
            //查找
            return access.RunProcPageList(TABLENAME , COLUMNS , pagesize , pageindex , FIELDKEY , DESC , DISTINCT , 
                " a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND datediff([month],b.BeginTime,'" + sltdate.ToString() + "')=0");
        }

        /// <summary>
        /// 按标题查询已完成的文件
        /// </summary>
        public DataSet GetManageDocuments(string sltsubject , int pagesize , int pageindex , string type)
        {
            // Its count partner is GetManageDocumentCount(sltsubject, type), which uses the same
            // subject match.
            access = new DataAccess();
            
            //查找
            return access.RunProcPageList(TABLENAME , COLUMNS , pagesize , pageindex , FIELDKEY , DESC , DISTINCT , 
                " a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND a.Subject LIKE '%" + SqlText(sltsubject) + "%'");
        }

        /// <summary>
        /// 返回已完成的文件总数
        /// </summary>
        public static int GetManageDocumentCount(string type)
        {
            // Any exception yields 0, so an empty total and a failed query look the same.
            string manageCommandText = "SELECT COUNT(*) FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1))";
			SqlDataReader manageReader = null;
			try
			{
				manageReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,manageCommandText);
				if ( manageReader.Read() )
                { return manageReader.GetInt32(0); }
                else
                { return 0; }
			}
			catch ( Exception )
			{
				return 0;
			}
			finally
			{
				if ( manageReader != null )
					manageReader.Dispose();
			}
        }
        
        /// <summary>
        /// 按月份返回已完成的文件总数
        /// </summary>
        public static int GetManageDocumentCount(DateTime sltdate , string type)
        {
            // Must keep the same datediff clause as the month-limited manage list.
            string manageCommandText = "SELECT COUNT(*) FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND datediff([month],b.BeginTime,'" + sltdate.ToString() + "')=0";
            SqlDataReader manageReader = null;
			try
			{
				manageReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,manageCommandText);
				if ( manageReader.Read() ) { return manageReader.GetInt32(0); }
				else { return 0; }
			}
			catch ( Exception )
			{
				return 0;
			}
			finally
			{
				if ( manageReader != null )
					manageReader.Dispose();
			}
        }

        /// <summary>
        /// 按标题返回已完成的文件总数
        /// </summary>
        public static int GetManageDocumentCount(string sltsubject , string type)
        {
            // Must keep the same LIKE clause as the subject-limited manage list.
            string manageCommandText = "SELECT COUNT(*) FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = " + SqlNumber(type) + " AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND a.Subject LIKE '%" + SqlText(sltsubject) + "%'";
            SqlDataReader manageReader = null;
			try
			{
				manageReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.Text,manageCommandText);
				if ( manageReader.Read() ) { return manageReader.GetInt32(0); }
				else { return 0; }
			}
			catch ( Exception )
			{
				return 0;
			}
			finally
			{
				if ( manageReader != null )
					manageReader.Dispose();
			}
        }
        
        /// <summary>
        /// This unpaged static list is fixed to DocumentType 0 and sorted by newest BeginTime, with
        /// step ID breaking ties. It has no catch, so database errors reach the caller.
        /// </summary>
        public static DataSet GetManageDocuments()
		{
			string commandtext = "SELECT b.DocumentStepID, b.UserID, b.BeginTime, a.DocumentID, b.DeptType, b.SenderID, b.DeptName, b.UserName, a.Subject, a.DocumentType,b.StepStatus FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = 0 AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) ORDER BY b.BeginTime DESC, b.DocumentStepID DESC";
			return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,commandtext);
		}

        /// <summary>
        /// 按月份查询已完成的文件列表
        /// </summary>
        public static DataSet GetManageDocuments(DateTime sltdate)
        {
			// Same as the unpaged manage list, limited to steps begun in sltdate's calendar month;
			// errors propagate.
			string commandtext = "SELECT b.DocumentStepID, b.UserID, b.BeginTime, a.DocumentID, b.DeptType, b.SenderID, b.DeptName, b.UserName, a.Subject, a.DocumentType,b.StepStatus FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = 0 AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND datediff([month],b.BeginTime,'" + sltdate.ToString() + "')=0 ORDER BY b.BeginTime DESC, b.DocumentStepID DESC";
			return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,commandtext);
        }

        /// <summary>
        /// 按标题查询已完成的文件
        /// </summary>
        public static DataSet GetManageDocuments(string sltsubject)
        {
			// Same as the unpaged manage list, limited to subjects containing sltsubject; errors
			// propagate.
			string commandtext = "SELECT b.DocumentStepID, b.UserID, b.BeginTime, a.DocumentID, b.DeptType, b.SenderID, b.DeptName, b.UserName, a.Subject, a.DocumentType,b.StepStatus FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = 0 AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND a.Subject LIKE '%" + SqlText(sltsubject) +  "%' ORDER BY b.BeginTime DESC, b.DocumentStepID DESC";
			return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,commandtext);
        }

        /// <summary>
        /// 查询指定用户已发送的文件列表
        /// </summary>
        public static DataSet GetSentDocuments(int usrid)
        {
            // Because usrid is an int it is concatenated directly. Apart from the SenderID
            // condition, the query equals the unpaged manage list.
            string commandtext = "SELECT b.DocumentStepID, b.UserID, b.BeginTime, a.DocumentID, b.DeptType, b.SenderID, b.DeptName, b.UserName, a.Subject, a.DocumentType,b.StepStatus FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = 0 AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND b.SenderID=" + usrid + " ORDER BY b.BeginTime DESC, b.DocumentStepID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,commandtext);
        }

        /// <summary>
        /// 按月份查询已发送的文件列表
        /// </summary>
        public static DataSet GetSentDocuments(int usrid , DateTime sltdate)
        {
            // Adds the calendar-month condition to the unpaged sent list.
            string commandtext = "SELECT b.DocumentStepID, b.UserID, b.BeginTime, a.DocumentID, b.DeptType, b.SenderID, b.DeptName, b.UserName, a.Subject, a.DocumentType,b.StepStatus FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = 0 AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND b.SenderID=" + usrid + " AND datediff([month],b.BeginTime,'" + sltdate.ToString() + "')=0 ORDER BY b.BeginTime DESC, b.DocumentStepID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,commandtext);
        }

        /// <summary>
        /// 按标题查询已发送的文件列表
        /// </summary>
        public static DataSet GetSentDocuments(int usrid , string sltsubject)
        {
            // Adds the subject substring condition to the unpaged sent list.
            string commandtext = "SELECT b.DocumentStepID, b.UserID, b.BeginTime, a.DocumentID, b.DeptType, b.SenderID, b.DeptName, b.UserName, a.Subject, a.DocumentType,b.StepStatus FROM oaDocuments AS a INNER JOIN oaDocumentStep AS b ON a.DocumentID = b.DocumentID WHERE a.DocumentType = 0 AND ((b.IsKill = 0 AND b.StepType = 0) OR (b.IsKill = 1 AND b.StepType = 1)) AND b.SenderID=" + usrid + " AND a.Subject LIKE '%" + SqlText(sltsubject) + "%' ORDER BY b.BeginTime DESC, b.DocumentStepID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,commandtext);
        }
		
        /// <summary>
        /// 得到指定文件的详细信息
        /// </summary>
        public bool GetDocument(int id)
		{
			// id is a step ID; the method loads the document owning that step. Without a catch, a
			// missing step makes Rows[0] throw IndexOutOfRangeException, and a NULL sendtime
			// throws InvalidCastException, both reaching the caller.
			DataTable dt = null;
			try
			{
				dt = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,"SELECT a.* FROM oaDocuments a,oaDocumentStep b WHERE a. DocumentID=b.DocumentID AND b.DocumentStepID=" + id).Tables[0];
				this.documentid = Convert.ToInt32(dt.Rows[0]["documentid"]);
				this.fromid = Convert.ToInt32(dt.Rows[0]["fromid"]);
				this.subject = Convert.ToString(dt.Rows[0]["subject"]);
				this.content = Convert.ToString(dt.Rows[0]["content"]);
				this.sendtime = Convert.ToDateTime(dt.Rows[0]["sendtime"]);
				this.documenttype = Convert.ToInt32(dt.Rows[0]["documenttype"]);
				return true;
			}
			finally
			{
                // dt is still null if the query threw, so the check stops Dispose from being
                // called on nothing.
                if(dt != null)
				    dt.Dispose();
			}
		}

        /// <summary>
        /// 按指定的用户和步骤ID得到文件的详细信息
        /// </summary>
		public bool GetDocumentInfoByDocumentStepIDAndUserID(int id , int userid)
		{
			// The ten fields are filled by column position from a.*, so the first ten columns of
			// oaDocuments must come in the order these assignments expect. A NULL in a date or
			// integer column makes Convert throw, ending as false with _error set; a NULL text
			// column becomes an empty string.
			access = new DataAccess();
			try
			{
				// The step must also belong to userid; otherwise Read finds nothing and the method
				// returns false.
				SqlDataReader rd = access.GetSqlDataReader("SELECT a.* FROM oaDocuments a,oaDocumentStep b WHERE a. DocumentID=b.DocumentID AND b.UserID=" + userid + " ANd b.DocumentStepID=" + id);
				if(rd.Read())
				{
					documentid = Convert.ToInt32(rd.GetValue(0));
					fromid = Convert.ToInt32(rd.GetValue(1));
					toids = Convert.ToString(rd.GetValue(2));
					subject = Convert.ToString(rd.GetValue(3));
					content = Convert.ToString(rd.GetValue(4));
					sendtime = Convert.ToDateTime(rd.GetValue(5));
					begindate = Convert.ToDateTime(rd.GetValue(6));
					enddate = Convert.ToDateTime(rd.GetValue(7));
					attachmentid = Convert.ToString(rd.GetValue(8));
					documenttype = Convert.ToInt32(rd.GetValue(9));
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception exp)
			{
				_error = exp.Message;
				return false;
			}
			finally
			{
				// access.Close runs after either return and after the catch.
				access.Close();
			}
		}
        
        /// <summary>
        /// 按指定的文件步骤ID得到文件的详细信息
        /// </summary>
		public bool GetDocumentInfoByDocumentStepIDAndUserID(int id)
		{
			// Runs the same lookup as the two-argument overload but without checking userid, so
			// any existing step ID finds its document.
			access = new DataAccess();
			try
			{
				SqlDataReader rd = access.GetSqlDataReader("SELECT a.* FROM oaDocuments a,oaDocumentStep b WHERE a. DocumentID=b.DocumentID ANd b.DocumentStepID=" + id);
				if(rd.Read())
				{
					documentid = Convert.ToInt32(rd.GetValue(0));
					fromid = Convert.ToInt32(rd.GetValue(1));
					toids = Convert.ToString(rd.GetValue(2));
					subject = Convert.ToString(rd.GetValue(3));
					content = Convert.ToString(rd.GetValue(4));
					sendtime = Convert.ToDateTime(rd.GetValue(5));
					begindate = Convert.ToDateTime(rd.GetValue(6));
					enddate = Convert.ToDateTime(rd.GetValue(7));
					attachmentid = Convert.ToString(rd.GetValue(8));
					documenttype = Convert.ToInt32(rd.GetValue(9));
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception exp)
			{
				_error = exp.Message;
				return false;
			}
			finally
			{
				access.Close();
			}
		}

        /// <summary>
        /// 按文件流程得到文件的详细信息
        /// </summary>
		public bool GetDocumentInfo(int id)
		{
			// Runs the same query and positional reads as the one-argument
			// GetDocumentInfoByDocumentStepIDAndUserID; id here is a step ID, not a document ID.
			access = new DataAccess();
			try
			{
				SqlDataReader rd = access.GetSqlDataReader("SELECT a.* FROM oaDocuments a,oaDocumentStep b WHERE a. DocumentID=b.DocumentID AND b.DocumentStepID=" + id);
				if(rd.Read())
				{
					documentid = Convert.ToInt32(rd.GetValue(0));
					fromid = Convert.ToInt32(rd.GetValue(1));
					toids = Convert.ToString(rd.GetValue(2));
					subject = Convert.ToString(rd.GetValue(3));
					content = Convert.ToString(rd.GetValue(4));
					sendtime = Convert.ToDateTime(rd.GetValue(5));
					begindate = Convert.ToDateTime(rd.GetValue(6));
					enddate = Convert.ToDateTime(rd.GetValue(7));
					attachmentid = Convert.ToString(rd.GetValue(8));
					documenttype = Convert.ToInt32(rd.GetValue(9));
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception exp)
			{
				_error = exp.Message;
				return false;
			}
			finally
			{
				access.Close();
			}
		}
		
		/// <summary>
		/// Lists inactive steps (b.IsActive 0) of documents whose DocumentType equals t, highest
		/// step ID first. ToName here comes from truename, while the two searches use username.
		/// </summary>
		public DataSet GetAllDocuments(int t)
		{
			access = new DataAccess();
			try
			{
				return access.getDataSet("SELECT DocumentStepID,a.DocumentID,Subject,FromID,UserID,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=a.fromid)) as FromDept,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=b.userid)) as ToDept,(select truename from oaUsers where oaUsers.userid=a.fromid) as FromName,(select truename from oaUsers where oaUsers.userid=b.userid) as ToName,SendTime,Type = CASE DocumentType WHEN 0 THEN '发送' WHEN 1 THEN '分发' END,Status = CASE DocumentStatus WHEN 0 THEN '<font color=blue>未读</font>' WHEN 1 THEN '已回复' WHEN 2 THEN '已转发' ELSE '不可识别' END FROM oaDocuments a,oaDocumentStep b WHERE a.DocumentID=b.DocumentID AND DocumentType=" + t + " AND b.IsActive=0 ORDER BY DocumentStepID DESC");
			}
			catch(Exception ex)
			{
				_error = ex.Message;
				return null;
			}
			finally
			{
				access.Dispose();
			}
		}
		
		/// <summary>
		/// Looks up by document ID through GET_DOCUMENT_BY_DOCUMENTID and reads ten columns by
		/// position, so the procedure's result must keep the column order the assignments expect.
		/// It returns false when no row comes back or when any conversion or database error occurs.
		/// </summary>
		public bool GetDocumentByID(int id)
		{
			SqlDataReader myReader = null;
			SqlParameter[] parms ={new SqlParameter(DOCUMENTID,SqlDbType.Int)};
			parms[0].Value = id;
			try
			{
				myReader = SqlHelper.ExecuteReader(SystemConfig.ConnectionString,CommandType.StoredProcedure,
					GET_DOCUMENT_BY_DOCUMENTID,parms);
				if(myReader.Read())
				{
					documentid = Convert.ToInt32(myReader.GetValue(0));
					fromid = Convert.ToInt32(myReader.GetValue(1));
					toids = Convert.ToString(myReader.GetValue(2));
					subject = Convert.ToString(myReader.GetValue(3));
					content = Convert.ToString(myReader.GetValue(4));
					sendtime = Convert.ToDateTime(myReader.GetValue(5));
					begindate = Convert.ToDateTime(myReader.GetValue(6));
					enddate = Convert.ToDateTime(myReader.GetValue(7));
					attachmentid = Convert.ToString(myReader.GetValue(8));
					documenttype = Convert.ToInt32(myReader.GetValue(9));
					return true;
				}
				else
				{
					return false;
				}
				
			}
			catch( Exception ex )
			{
				_error = ex.Message;
				return false;
			}
			finally
			{
				if(myReader != null)
					myReader.Dispose();
			}
		}

		public bool SetIsRead(int id , int uid)
		{
			SqlParameter[] parms ={new SqlParameter(DOCUMENTID,SqlDbType.Int)};
			parms[0].Value = id;
			try
			{
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,UPDATE_DOCUMENT_SET_ISREAD,parms);
				return true;
			}
			catch(Exception ex)
			{
				_error = ex.Message;
				return false;
			}
		}
		
		/// <summary>
		/// Deletes IDs one call at a time, reusing one parameter object whose Value is replaced for
		/// each entry. Every entry must parse as an int: "12" works, while "x12" throws
		/// FormatException. On any exception, including a null array, the method returns false with
		/// n set to 0, but deletions already run for earlier entries stay done.
		/// </summary>
		public bool DelDocumentByDocIDS(string[] IDS,out int n)
		{
			SqlParameter[] parms = {new SqlParameter(PKID,SqlDbType.Int)};
			try
			{
				foreach(string o in IDS)
				{
					parms[0].Value = Convert.ToInt32(o);
					SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,DEL_DOCUMENT_BY_DOCID,parms);
				}
				// On success n is the number of procedure calls made, not the number of rows the
				// database removed.
				n = IDS.Length;
				return true;
			}
			catch(Exception ex)
			{
				_error = ex.Message;
				n = 0;
				return false;
			}
		}
	}
}
