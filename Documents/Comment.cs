/*
 * Reads and writes comment records in the oaComments table, using SQL Server through SqlHelper and
 * DataAccess. The instance side holds one comment's fields and can insert them, or insert values
 * passed as arguments, through the AddNewComment stored procedure. The static and instance query
 * methods return DataTables or counts filtered by MainID, by comment ID or by step IDs from
 * oadocumentstep. In those queries CommentType 1 selects proposals and CommentType 0 selects
 * discussions. Instance methods that catch errors store the message in the public ErrorMessage
 * field, so read that field only right after the call that failed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Documents
{
  /// <summary>
  /// Instance members cover inserting and some per-user queries, while most lookups are static and
  /// need no object; static methods never touch ErrorMessage.
  /// </summary>
  public class Comment
    {
        #region constructor
        public Comment()
        { }
        #endregion

        #region public members
        /// <summary>
        /// Only GetCommentsByDocID uses this shared instance; the other instance queries create a
        /// new DataAccess for each call.
        /// </summary>
        private DataAccess access = new DataAccess();
        /// <summary>
        /// Written by both AddNewComment overloads, GetReceiveComments(int,int),
        /// GetSentComments(int,int) and GetCommentsByDocID when they catch an exception, and never
        /// cleared on success, so an old message can remain after a later call succeeds.
        /// </summary>
        public string ErrorMessage;
        private int commentid;
        private int commentuser;
        private int mainid;
        private int commenttype;
        private int commentstate;
        private int isdel;
        private int isread;
        private int mainuser;
        private string commenttitle;
        private string commentcontent;
        /// <summary>
        /// Kept as a string but sent as a SmallDateTime parameter by AddNewComment(); a value that
        /// cannot be converted makes that insert fail and return false.
        /// </summary>
        private string adddate;
        private string modifydate;
        /// <summary>
        /// 公文报批评论
        /// </summary>
        public int CommentID
        {
            // AddNewComment does not send this value, so setting it before an insert has no effect
            // on the stored row.
            get 
            {
                return commentid;
            }
            set 
            {
                commentid = value;
            }
        }
        public string CommentTitle
        {
            get 
            {
                return commenttitle;
            }
            set 
            {
                commenttitle = value;
            }
        }
        public string CommentContent
        {
            get 
            {
                return commentcontent;
            }
            set 
            {
                commentcontent = value;
            }
        }
        public string AddDate
        {
            get 
            {
                return adddate;
            }
            set 
            {
                adddate = value;
            }
        }
        public string ModifyDate
        {
            get 
            {
                return modifydate;
            }
            set 
            {
                modifydate = value;
            }
        }
        public int CommentUser
        {
            get 
            {
                return commentuser;
            }
            set 
            {
                commentuser = value;
            }
        }
        /// <summary>
        /// Queries match this against their id argument directly, or against documentstepid values
        /// selected from oadocumentstep, so it holds a document step ID in those lookups.
        /// </summary>
        public int MainID
        {
            get 
            {
                return mainid;
            }
            set 
            {
                mainid = value;
            }
        }
        /// <summary>
        /// The proposal queries and GetProposalCount filter on 1; the discussion queries and counts
        /// filter on 0.
        /// </summary>
        public int CommentType
        {
            get 
            {
                return commenttype;
            }
            set 
            {
                commenttype = value;
            }
        }
        /// <summary>
        /// The list queries turn 0 and 1 into fixed text in a State column; any other value gives
        /// NULL there, because the CASE has no ELSE.
        /// </summary>
        public int CommentState
        {
            get 
            {
                return commentstate;
            }
            set 
            {
                commentstate = value;
            }
        }
        public int IsDel
        {
            get 
            {
                return isdel;
            }
            set 
            {
                isdel = value;
            }
        }
        /// <summary>
        /// SetDocumentIsRead and SetCommentIsRead set this column to 1 in the database; the field
        /// here is not updated by them.
        /// </summary>
        public int IsRead
        {
            get 
            {
                return isread;
            }
            set 
            {
                isread = value;
            }
        }
        /// <summary>
        /// GetSentComments(int,int) filters on this column rather than on CommentUser.
        /// </summary>
        public int MainUser 
        {
            get 
            {
                return mainuser;
            }
            set 
            {
                mainuser = value;
            }
        }
       

        /// <summary>
				/// 增加新纪录
				/// </summary>
				/// <returns>boolean</returns>
				public bool AddNewComment(string _commenttitle,string _commentcontent,DateTime _adddate,DateTime _modifydate,int _commentuser,int _mainid,int _commenttype,int _commentstate,int _isdel,int _isread,int _mainuser)
				{
					
					// A zero user ID is rejected before any database call, and ErrorMessage is
					// left unchanged; no other argument is checked.
					if(_commentuser==0)//用户标识不存在
					{
						return false;
					}
					// The stored procedure receives these by name, but the value assignments below
					// go by array index, so the two lists must keep the same order.
					SqlParameter[] paras={
											 new SqlParameter("@commenttitle",SqlDbType.NVarChar),
											 new SqlParameter("@commentcontent",SqlDbType.NText),
											 new SqlParameter("@adddate",SqlDbType.SmallDateTime),
											 new SqlParameter("@modifydate",SqlDbType.SmallDateTime),
											 new SqlParameter("@commentuser",SqlDbType.Int),
											 new SqlParameter("@mainid",SqlDbType.Int),
											 new SqlParameter("@commenttype",SqlDbType.Int),
											 new SqlParameter("@commentstate",SqlDbType.Int),
											 new SqlParameter("@isdel",SqlDbType.Int),
											 new SqlParameter("@isread",SqlDbType.Int),
											 new SqlParameter("@mainuser",SqlDbType.Int)

									 };
					// Index 0 to 10 follow the declaration order above, for example index 4 is
					// @commentuser.
					paras[0].Value=_commenttitle;
					paras[1].Value=_commentcontent;
					paras[2].Value=_adddate;
					paras[3].Value=_modifydate;
					paras[4].Value=_commentuser;
					paras[5].Value=_mainid;
					paras[6].Value=_commenttype;
					paras[7].Value=_commentstate;
					paras[8].Value=_isdel;
					paras[9].Value=_isread;
					paras[10].Value=_mainuser;
                    try 
					{
						// Success means only that no exception was raised; the number of affected
						// rows is not checked.
						SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.StoredProcedure,"AddNewComment", paras);
						return true;
					}
					catch(Exception error) 
					{
                        // The message is kept for the caller and false is returned, so failures
                        // never propagate from this method.
                        ErrorMessage = error.Message;
                        return false;
					}
				}

        /// <summary>
				/// 增加新纪录
				/// </summary>
				/// <returns>boolean</returns>
				public bool AddNewComment()
				{
					
					// Unlike the overload with arguments, this one sends the object's fields as
					// they stand and does not reject a zero CommentUser.
					SqlParameter[] paras={
											 new SqlParameter("@commenttitle",SqlDbType.NVarChar),
											 new SqlParameter("@commentcontent",SqlDbType.NText),
											 new SqlParameter("@adddate",SqlDbType.SmallDateTime),
											 new SqlParameter("@modifydate",SqlDbType.SmallDateTime),
											 new SqlParameter("@commentuser",SqlDbType.Int),
											 new SqlParameter("@mainid",SqlDbType.Int),
											 new SqlParameter("@commenttype",SqlDbType.Int),
											 new SqlParameter("@commentstate",SqlDbType.Int),
											 new SqlParameter("@isdel",SqlDbType.Int),
											 new SqlParameter("@isread",SqlDbType.Int),
											 new SqlParameter("@mainuser",SqlDbType.Int)
									 };
					paras[0].Value=commenttitle;
					paras[1].Value=commentcontent;
					// The string dates go into SmallDateTime parameters and are converted when the
					// command runs, inside the try, so a bad format ends in the catch.
					paras[2].Value=adddate;
					paras[3].Value=modifydate;
					paras[4].Value=commentuser;
					paras[5].Value=mainid;
					paras[6].Value=commenttype;
					paras[7].Value=commentstate;
					paras[8].Value=isdel;
					paras[9].Value=isread;
					paras[10].Value=mainuser;
					try 
					{
						// Same stored procedure as the other overload, so both paths insert the
						// same eleven columns.
						SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.StoredProcedure,"AddNewComment", paras);
						return true;
					}
					catch(Exception error) 
					{
						ErrorMessage = error.Message;
                        return false;
					}
				}
        
        /// <summary>
        /// 返回意见
        /// </summary>
        /// <remarks>
        /// 返回公文签署的意见
        /// </remarks>
        public static DataTable GetReverterProposal(int id)
        {
            // Returns proposals (type 1) on one step, newest CommentID first; UserName and
            // DeptName come from subqueries on oaUsers and oaptDepartment, and documentid is
            // looked up from the step that MainID points to.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead,(select documentid from oadocumentstep where documentstepid=mainid) as documentid" + " FROM oaComments WHERE MainID=" + id + " AND CommentType=1 ORDER BY CommentID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql).Tables[0];
        }

        /// <summary>
        /// 返回意见
        /// </summary>
        /// <remarks>
        /// 返回公文签署类型为cls的意见
        /// </remarks>
        public static DataTable GetReverterProposal(int docid, int revertcls)
        {
            // Collects the proposals on every step of document docid whose revertclass equals
            // revertcls; both values are written inside quotes in the subquery.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead,(select documentid from oadocumentstep where documentstepid=mainid) as documentid" + " FROM oaComments WHERE MainID in (select documentstepid from oadocumentstep where documentid='" + docid + "' and revertclass='" + revertcls + "') AND CommentType=1 ORDER BY CommentID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql).Tables[0];
        }

        /// <summary>
        /// 意见统计
        /// </summary>
        /// <remarks>
        /// 获得公文ID为id的意见的数量
        /// </remarks>
        public static int GetProposalCount(int id)
        {
            // COUNT always yields exactly one row, so Rows[0][0] exists even when nothing matches
            // and the method then returns 0.
            string strSql = "SELECT COUNT(CommentID) FROM oaComments WHERE MainID=" + id + " AND CommentType=1";
            DataSet ds = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql);
            return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
        }
        /// <summary>
        /// 讨论统计
        /// </summary>
        /// <remarks>
        /// 获得公文ID为id的所有讨论的数量
        /// </remarks>
        public static int GetCommentCount(int id)
        {
            // Same counting as GetProposalCount but for discussions (type 0).
            string strSql = "SELECT COUNT(CommentID) FROM oaComments WHERE MainID=" + id + " AND CommentType=0";
            DataSet ds = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql);
            return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
        }
        /// <summary>
        /// 讨论统计
        /// </summary>
        /// <remarks>
        /// 获得公文ID为id的除指定讨论外的讨论数量
        /// </remarks>
        public static int GetCommentCountWithOutCurrCommentID(int id,int commentid)
        {
            // Leaves out one comment: with five discussions on the step, one of them commentid,
            // the result is 4; a commentid not on that step gives the same count as
            // GetCommentCount.
            string strSql = "SELECT COUNT(CommentID) FROM oaComments WHERE MainID=" + id + " AND CommentID<>"+ commentid +" AND CommentType=0";
            DataSet ds = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql);
            return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
        }
        /// <summary>
        /// 获得当前流转的讨论信息
        /// </summary>
        /// <remarks>
        /// 获得当前流转的类型为0的所有讨论信息
        /// </remarks>
        public static DataTable GetCurrComments(int cvrid)
        {
            // Gathers discussions from every step whose conversationid equals cvrid, so one call
            // can span several MainID values.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead,(select documentid from oadocumentstep where documentstepid=mainid) as documentid" + " FROM oaComments WHERE MainID IN ("+
            "select documentstepid from oadocumentstep where conversationid="+cvrid+") AND CommentType=0 ORDER BY CommentID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql).Tables[0];
        }

        /// <summary>
        /// 返回讨论
        /// </summary>
        /// <remarks>
        /// 返回公文讨论
        /// </remarks>
        public static DataTable GetComments(int id)
        {
            // Unlike the proposal queries, this column list has no documentid.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead" + " FROM oaComments WHERE MainID=" + id + " AND CommentType=0 ORDER BY CommentID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql).Tables[0];
        }

        /// <summary>
        /// 返回讨论
        /// </summary>
        /// <remarks>
        /// 返回公文讨论
        /// </remarks>
        public static DataTable GetComments(int id,int documentid,int todeptid)
        {
            // Filters by document and department through oadocumentstep instead of by a single
            // MainID.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead" + " FROM oaComments WHERE MainID in (select documentstepid from oadocumentstep where documentid="+documentid+" and deptid="+todeptid+") AND CommentType=0 ORDER BY CommentID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql).Tables[0];
        }


        /// <summary>
        /// 返回讨论
        /// </summary>
        /// <remarks>
        /// 返回公文讨论
        /// </remarks>
        public DataTable GetReceiveComments(int docid,int usrid)
        {
            // Limits the step's discussions to those written by usrid through CommentUser.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead" + " FROM oaComments WHERE MainID=" + docid + " AND CommentUser=" + usrid + " AND CommentType=0 ORDER BY CommentID DESC";
            try
            {
                // Any failure is caught here, the message is stored in ErrorMessage and null is
                // returned, so callers must check for null.
                return new DataAccess().getDataSet(strSql).Tables[0];
            }
            catch (Exception error)
            {
                ErrorMessage = error.Message;
                return null;
            }
        }
        /// <summary>
        /// 返回讨论
        /// </summary>
        /// <remarks>
        /// 返回除指定讨论外的公文讨论
        /// </remarks>
        public DataTable GetReceiveComments(int id,int cid,string type)
        {
            // Lists the step's discussions except comment cid, matching what
            // GetCommentCountWithOutCurrCommentID counts.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead"+
                " FROM oaComments WHERE MainID=" + id + " AND CommentID<>"+cid+" AND CommentType=0 ORDER BY CommentID DESC";
            try
            {
                return new DataAccess().getDataSet(strSql).Tables[0];
            }
            catch 
            {
                // This catch returns null without setting ErrorMessage, so the cause of the
                // failure is lost.
                return null;
            }
        }
        /// <summary>
        /// 返回讨论
        /// </summary>
        /// <remarks>
        /// 返回公文讨论
        /// </remarks>
        public DataTable GetSentComments(int docid)
        {
            // Sorted by AddDate rather than CommentID, so the order can differ from the other
            // lists when dates and IDs disagree.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead" + " FROM oaComments WHERE MainID=" + docid + " AND CommentType=0 ORDER BY AddDate DESC";
            try
            {
                return new DataAccess().getDataSet(strSql).Tables[0];
            }
            catch 
            {
                return null;
            }
        }
        /// <summary>
        /// 返回讨论
        /// </summary>
        /// <remarks>
        /// 返回公文讨论
        /// </remarks>
        public DataTable GetSentComments(int docid, int usrid)
        {
            // There is no CommentType filter here, so both proposals and discussions whose
            // MainUser is usrid are returned.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead" + " FROM oaComments WHERE MainID=" + docid+ " AND MainUser=" + usrid + " ORDER BY CommentID DESC";
            try
            {
                return new DataAccess().getDataSet(strSql).Tables[0];
            }
            catch (Exception error)
            {
                ErrorMessage = error.Message;
                return null;
            }
        }

        /// <summary>
        /// 获得当前流转的意见
        /// </summary>
        /// <remarks>
        /// 获得当前流转的类型为1的所有意见
        /// </remarks>
        public static DataTable GetCurrentProposal(int cvrid)
        {
            // The proposal (type 1) counterpart of GetCurrComments, with the same
            // conversation-wide step lookup.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead,(select documentid from oadocumentstep where documentstepid=mainid) as documentid" + " FROM oaComments WHERE MainID IN ("+
            "select documentstepid from oadocumentstep where conversationid="+cvrid+") AND CommentType=1 ORDER BY CommentID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql).Tables[0];
        }
        /// <summary>
        /// 获得被直接阅知的讨论
        /// </summary>
        /// <remarks>
        /// 获得被直接阅知的类型为0的讨论
        /// </remarks>
        public static DataTable GetCurrentComment(int cid)
        {
            // Fetches a single discussion by its ID; the table is empty when that ID is missing or
            // the comment is not of type 0.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead" + " FROM oaComments WHERE CommentID=" + cid + " AND CommentType=0 ORDER BY CommentID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql).Tables[0];
        }
        /// <summary>
        /// 获得被直接阅知的讨论
        /// </summary>
        /// <remarks>
        /// 获得被直接阅知的类型为0的讨论
        /// </remarks>
        public static DataTable GetCurrentComment(string cids)
        {
            // Builds the IN list only from parts that parse as integers; a null cids is treated as
            // an empty string.
            List<string> idList = new List<string>();
            foreach (string part in (cids ?? string.Empty).Split(','))
            {
                int parsedId;
                // Whitespace around each part is trimmed and unparseable parts are skipped, so "3,
                // x,7" becomes "3,7".
                if (int.TryParse(part.Trim(), out parsedId))
                    idList.Add(parsedId.ToString());
            }
            string safeIds = string.Join(",", idList.ToArray());
            // This variant also returns the CommentType column, which the single-ID overload does
            // not.
            string strSql = "SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,(SELECT TrueName FROM oaUsers WHERE UserID=oaComments.CommentUser) AS UserName,(select DepartmentName from oaptDepartment where DepartmentCode=(select DeptCode from oaUsers where oaUsers.userid=oaComments.CommentUser)) as DeptName,CommentUser,MainID,State = CASE CommentState WHEN 0 THEN '正常' WHEN 1 THEN '错误' END,IsDel,IsRead,CommentType" + " FROM oaComments WHERE CommentID in (" + safeIds + " )" + "AND CommentType=0 ORDER BY CommentID DESC";
            return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, strSql).Tables[0];
        }

        /// <summary>
				/// 获取指定公文的讨论
				/// </summary>
				/// <returns>dataset</returns>
				public DataSet GetCommentsByDocID(int id)
				{
					try
					{
                        // Returns the whole DataSet rather than a table, with raw CommentState, a
                        // TrueName column and MainUser, instead of the labeled State and DeptName
                        // used elsewhere.
                        return access.getDataSet("SELECT CommentID,CommentTitle,CommentContent,AddDate,ModifyDate,CommentUser,(select truename from oaUsers where userid=oaComments.CommentUser) AS TrueName,MainID,CommentState,IsDel,IsRead,MainUser" + " FROM oaComments WHERE MainID=" + id + " AND CommentType=0 ORDER BY CommentID DESC");
					}
					catch(Exception error) 
					{
						ErrorMessage = error.Message;
						return null;
					}
				}

		    /// <summary>
				/// 设置讨论"是否已读"字段
				/// </summary>
				/// <returns>boolean</returns>
				public static bool SetDocumentIsRead(int cid)
				{
                    // Marks one comment, chosen by CommentID, as read; there is no try, so
                    // database errors reach the caller, and otherwise the result is always true.
                    string strSql = "update oacomments set isread=1 where commentid=" + cid;
                    SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, strSql);
					return true;
				}
				/// <summary>
				/// 设置公文是否已读？
				/// </summary>
				/// <returns>boolean</returns>
				public static bool SetCommentIsRead(int id)
				{
					try 
					{
                        // Marks every comment on the given MainID as read, whatever its type;
                        // errors are swallowed and reported only as false.
                        SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text, "update oacomments set isread=1 where mainid=" + id);
						return true;
					}
					catch
					{
						return false;
					}
				}

        /// <summary>
        /// 返回前一个流转状态
        /// </summary>
        /// <param name="id">当前文件流程ID号</param>
        /// <param name="uid">当前讨论者ID号</param>
        /// <returns>状态值</returns>
        public static int GetCommentState(int id, int uid)
        {
          // Reads only the first matching row; the reader is disposed in finally, which also runs
          // after the early returns.
          SqlDataReader dr = null;
            // Joins the step to its discussions by the same user so that the step's stepstatus is
            // read only when that user has a type-0 comment on it.
            string strSql = "select stepstatus from oadocumentstep a,oacomments b where a.documentstepid=b.mainid and a.documentstepid=" + id + " and b.commentuser=" + uid + " and b.commenttype=0";
            try
            {
                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, strSql);
                // 0 is returned when no row matches, so a real stepstatus of 0 looks the same as
                // no match.
                if (dr.Read())
                    return Convert.ToInt32(dr.GetValue(0));
                else
                    return 0;
            }
            finally
            {
                if (dr!=null) dr.Dispose();
            }
        }

        /// <summary>
        /// 返回前一个流转状态
        /// </summary>
        /// <param name="id">当前流程ID</param>
        /// <returns>状态值</returns>
        public static int GetCommentState(int id)
        {
            SqlDataReader dr = null;
            // Without a user filter, any type-0 comment on the step is enough for a match; there
            // is no ORDER BY, and each matching row carries that step's stepstatus.
            string strSql = "select stepstatus from oadocumentstep a,oacomments b where a.documentstepid=b.mainid and a.documentstepid=" + id + " and b.commenttype=0";
            try
            {
              dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, strSql);
                // As in the two-argument overload, no match and a stepstatus of 0 both return 0.
                if (dr.Read())
                    return Convert.ToInt32(dr.GetValue(0));
                else
                    return 0;
            }
            finally
            {
                if (dr!=null) dr.Dispose();
            }
        }

         #endregion

    }     
}
