/*
 * Sends, deletes and reads oaSMS messages. Sending runs the SendSMS procedure once per receiver,
 * deleting goes through DataAccess.DeleteRows by SMSID, and reading returns the open reader of the
 * ReceiveSMS procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;

namespace ZenviVia.Role
{
	/// <summary>
	/// 站内消息(oaSMS):发送、删除、接收
	/// </summary>
	public class SMS
	{
		public void SendSMSs(string SenderID, string[] ReceiverIDs, string Topic, string Content, string Type)
		{
			DataAccess da = new DataAccess();
			foreach (string id in ReceiverIDs)
			{
				// Blank ids are skipped, e.g. the trailing "" from splitting "3,5,"; a non-numeric
				// id or sender makes Convert.ToInt32 throw FormatException.
				if (id.Trim().Length == 0) continue;
				da.RunProc("SendSMS", new SqlParameter[] {
					da.MakeInParam("@SenderID", SqlDbType.Int, 4, Convert.ToInt32(SenderID)),
					da.MakeInParam("@ReceiverID", SqlDbType.Int, 4, Convert.ToInt32(id)),
					da.MakeInParam("@Topic", SqlDbType.NVarChar, 255, Topic),
					da.MakeInParam("@Content", SqlDbType.NText, 0, Content),
					da.MakeInParam("@Type", SqlDbType.Int, 4, Convert.ToInt32(Type)) });
			}
		}

		public void DeleteSMSs(string[] IDs)
		{
			new DataAccess().DeleteRows(IDs, "SMSID", "oaSMS");
		}

		/// <summary>
		/// 收到的消息,Type "0" 新消息(读出后标为已读),"1" 已读消息
		/// </summary>
		public SqlDataReader ReceiveSMS(string UserID, string Type)
		{
			DataAccess da = new DataAccess();
			SqlDataReader dr;
			da.RunProc("ReceiveSMS", new SqlParameter[] {
				da.MakeInParam("@UserID", SqlDbType.Int, 4, Convert.ToInt32(UserID)),
				da.MakeInParam("@Type", SqlDbType.Int, 4, Convert.ToInt32(Type)) }, out dr);
			// The caller must close dr; its connection closes with it.
			return dr;
		}
	}
}
