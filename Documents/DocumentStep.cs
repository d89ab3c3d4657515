/*
 * Reads, adds and updates oaDocumentStep rows through SqlHelper. GetDocumentStep copies one row
 * into the instance properties; the other methods do not read or set them. The static methods look
 * up or update a step by integer ids written straight into the SQL text. AddNewStep inserts a
 * complete row through generated parameters and returns the new identity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Documents
{
	/// <summary>
	/// 公文流程(oaDocumentStep):读取、转发新增、状态更新
	/// </summary>
	public class DocumentStep
	{
		public int DocumentID { get; set; }
		public int UserID { get; set; }
		public DateTime BeginTime { get; set; }
		public int SenderID { get; set; }
		public int DeptType { get; set; }
		public int RevertClass { get; set; }
		public int OriginalStepID { get; set; }
		public int OriginalUserID { get; set; }
		public string OriginalStepCmtIDS { get; set; }
		public int ConversationID { get; set; }

		public bool GetDocumentStep(int id)
		{
			// The ten columns come back in this fixed order, and the assignments below read them
			// by position, so both lists must change together.
			DataTable dt = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text,
				"SELECT DocumentID,UserID,BeginTime,SenderID,DeptType,RevertClass,OriginalStepID,OriginalUserID,OriginalStepCmtIDS,ConversationID FROM oaDocumentStep WHERE DocumentStepID=" + id).Tables[0];
			// An unknown id returns false and leaves the properties as they were.
			if (dt.Rows.Count == 0) return false;
			DataRow dr = dt.Rows[0];
			// A NULL in a numeric or date column makes Convert throw InvalidCastException; a NULL
			// OriginalStepCmtIDS becomes an empty string through Convert.ToString.
			DocumentID = Convert.ToInt32(dr[0]);
			UserID = Convert.ToInt32(dr[1]);
			BeginTime = Convert.ToDateTime(dr[2]);
			SenderID = Convert.ToInt32(dr[3]);
			DeptType = Convert.ToInt32(dr[4]);
			RevertClass = Convert.ToInt32(dr[5]);
			OriginalStepID = Convert.ToInt32(dr[6]);
			OriginalUserID = Convert.ToInt32(dr[7]);
			OriginalStepCmtIDS = Convert.ToString(dr[8]);
			ConversationID = Convert.ToInt32(dr[9]);
			return true;
		}

		/// <summary>
		/// 部门转发的流程返回其流程ID,否则返回-1
		/// </summary>
		public static int GetIfDeptDocumentStepID(int documentid, int conversationid)
		{
			// Matches the step whose own DocumentStepID equals conversationid, only if it belongs
			// to documentid and has DeptType 2.
			object id = SqlHelper.ExecuteScalar(SystemConfig.ConnectionString, CommandType.Text,
				"SELECT DocumentStepID FROM oaDocumentStep WHERE DocumentID=" + documentid + " AND DocumentStepID=" + conversationid + " AND DeptType=2");
			// ExecuteScalar gives null when no row matches, which becomes -1.
			return id == null ? -1 : Convert.ToInt32(id);
		}

		public static bool UpdateDocumentStepStatus(int id, int status)
		{
			// False when no row has that id.
			return SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text,
				"UPDATE oaDocumentStep SET StepStatus=" + status + " WHERE DocumentStepID=" + id) > 0;
		}

		public static void UpdateDocumentStepConversationID(int id, int conversationid)
		{
			SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text,
				"UPDATE oaDocumentStep SET ConversationID=" + conversationid + " WHERE DocumentStepID=" + id);
		}

		/// <summary>
		/// 增加流程,返回新的流程ID
		/// </summary>
		public int AddNewStep(int documentid, string prevstepids, string nextstepids, string prevuserids, string nextuserids, int userid,
			int stepstatus, int replynum, DateTime begintime, DateTime endtime, int isactive, int iskill, int steptype, int isread, int smscount,
			int deptid, int depttype, int originalstepid, int originaluserid, int senderid, string toids, int revertclass,
			string originalstepcmtids, int conversationid)
		{
			// The position of each value in v must match its column in cols, because value i is
			// bound to @pi.
			object[] v = { documentid, prevstepids, nextstepids, prevuserids, nextuserids, userid, stepstatus, replynum, begintime, endtime,
				isactive, iskill, steptype, isread, smscount, deptid, depttype, originalstepid, originaluserid, senderid, toids, revertclass,
				originalstepcmtids, conversationid };
			string cols = "DocumentID,PrevStepIDS,NextStepIDS,PrevUserIDS,NextUserIDS,UserID,StepStatus,ReplyNum,BeginTime,EndTime,IsActive,IsKill,StepType,IsRead,SMSCount,DeptID,DeptType,OriginalStepID,OriginalUserID,SenderID,ToIDS,RevertClass,OriginalStepCmtIDS,ConversationID";
			SqlParameter[] p = new SqlParameter[v.Length];
			string vals = "";
			for (int i = 0; i < v.Length; i++)
			{
				// The SqlParameter type is inferred from the boxed value, e.g. DateTime for
				// begintime; null strings are sent as DBNull.
				p[i] = new SqlParameter("@p" + i, v[i] ?? DBNull.Value);
				// With 24 values this builds "@p0,@p1,...,@p23".
				vals += (i == 0 ? "@p" : ",@p") + i;
			}
			// SCOPE_IDENTITY returns the identity created by this INSERT as a numeric value, which
			// Convert.ToInt32 turns into the new step id.
			return Convert.ToInt32(SqlHelper.ExecuteScalar(SystemConfig.ConnectionString, CommandType.Text,
				"INSERT INTO oaDocumentStep (" + cols + ") VALUES (" + vals + "); SELECT SCOPE_IDENTITY()", p));
		}
	}
}
