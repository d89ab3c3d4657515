/*
 * Holds one report comment's fields and writes or reads them through the database.
 * AddNewReportComment passes the report id, content, time and commenter to a stored procedure.
 * GetReceiveComments fetches the comments for a report and user through another procedure.
 * AddNewReportStep inserts an oaReportStep row and then marks matching rows as read. Callers set
 * the properties before calling, because AddNewReportComment and AddNewReportStep read the fields
 * and take no arguments.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using ZenviVia.Data;

namespace ZenviVia.Role
{
	/// <summary>
	/// oaReportComment 评论实体对象
	/// </summary>
	public class ReportComment
	{
		public ReportComment()
		{
		}

		#region 私有字段
		/// <summary>
		/// Set only when the database call inside AddNewReportComment or GetReceiveComments throws.
		/// A success does not clear it, so it can still hold an older message.
		/// </summary>
		public string ErrorMessage;
		private int reportcommentid;
		private int reportid;
		private int reportauthorid;
		private int commentuid;
		private int isread;
		private string commentcontent;
		private string addtime;
		#endregion
		
		//用于操作 oaReportComment 表的数据
		private DataAccess access = new DataAccess();
			
		#region 属性


		/// <summary>
		/// ReportCommentID 属性
		/// </summary>
		public int ReportCommentID
		{
			get{ return reportcommentid;}
			set{ reportcommentid = value;}
		}

		/// <summary>
		/// ReportID 属性
		/// </summary>
		public int ReportID 
		{ 
			get{ return reportid;}
			set{ reportid = value;}
		}

		/// <summary>
		/// CommentContent 属性
		/// </summary>
		public string CommentContent 
		{ 
			get{ return commentcontent;}
			set{ commentcontent = value;}
		}

		/// <summary>
		/// Addtime 属性
		/// </summary>
		public string Addtime 
		{ 
			get{ return addtime;}
			set{ addtime = value;}
		}

		public int IsRead
		{
			get{return isread;}
			set{isread = value;}
		}
		public int ReportAuthorID 
		{ 
			get{ return reportauthorid;}
			set{ reportauthorid = value;}
		}
		public int CommentUid
		{
			get{return commentuid;}
			set{commentuid = value;}
		}
		
		#endregion

		#region 添加回复评论

		//
		// 添加回复评论
		// ------------
		// 使用存储过程 AddNewReportComment 添加新评论
		//
		public bool AddNewReportComment()
		{
			SqlParameter[] sqlParams = new SqlParameter[4];
			sqlParams[0] = new SqlParameter("@reportid",SqlDbType.Int);
			sqlParams[1] = new SqlParameter("@commentcontent",SqlDbType.NText);	
			sqlParams[2] = new SqlParameter("@addtime",SqlDbType.SmallDateTime);
			sqlParams[3] = new SqlParameter("@commentuid",SqlDbType.Int);

			sqlParams[0].Value = reportid;
			sqlParams[1].Value = commentcontent;
			// addtime is a string sent to a SmallDateTime parameter, so it must be text the
			// provider can convert to a date. Otherwise execution throws and the method returns
			// false.
			sqlParams[2].Value = addtime;
			sqlParams[3].Value = commentuid;
			
			try
			{
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.StoredProcedure,"AddNewReportComment",sqlParams);
				return true;
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				return false;
			}
		}

		#endregion


		#region 查询被回复过的评论

	//
		// 获取被回复报告的评论
		// -----------------
		// 使用存储过程 GetCommentsByReportIDANDUserID
		//
		public DataSet GetReceiveComments(int id,int uid)
		{
			SqlParameter[] sqlParams = new SqlParameter[2];
			sqlParams[0] = new SqlParameter("@ReportID",SqlDbType.Int);
			sqlParams[1] = new SqlParameter("@UserID",SqlDbType.Int);
			sqlParams[0].Value = id;
			sqlParams[1].Value = uid;
			try
			{
				return SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.StoredProcedure,"GetCommentsByReportIDANDUserID",sqlParams);
			}
			catch(Exception e)
			{
				ErrorMessage = e.Message;
				// Failure is signalled by null rather than an empty DataSet, so callers must check
				// for null before reading Tables.
				return null;
			}
		}
		#endregion
		
		#region 添加要回复的日志			

		/// <summary>
		/// 添加要回复的日志
		/// </summary>
		/// <returns></returns>
		public bool AddNewReportStep()
		{
			// The four values are joined with commas into one value list. For example, ReportID 5,
			// ReportAuthorID 2, CommentUid 9 and IsRead 0 give "5,2,9,0".
			access.insertRow("oaReportStep","ReportID, ReportAuthorID,CommentUid, IsRead",ReportID+","+ReportAuthorID+","+CommentUid+","+IsRead);
			// Runs after the insert. It sets IsRead to 1 on this report's step rows whose
			// ReportAuthorID equals this comment's CommentUid.
			access.UpdateRow("oaReportStep","IsRead =1 WHERE ReportAuthorID="+CommentUid+" and ReportID="+ReportID);

			// Returns true whenever neither DataAccess call throws; their return values are not
			// read.
			return true;
		}
		#endregion
	}
}
