/*
 * Drives an SMS modem on a serial port through native functions in sms.dll, and keeps sent
 * messages in the oaSMS1 table. One static flag records whether a connection is open: Connection
 * sets it, Disconnection resets it, and Send connects on demand when it reads "no". AddSMS stores
 * a message through the SendNewSMS procedure. The GetSMS overloads read messages back with names
 * resolved from oaUsers, and the DelSMS overloads delete rows. The flag and the native calls are
 * static, so every caller in the process shares one connection state.
 */
using System.Data.SqlClient;
using ZenviVia.Data;
using System;
using System.Data;
namespace ZenviVia.Role
{
	public class SMS1
	{
		/// <summary>
		/// Opens the device on a COM port at a baud rate. Connection treats a return code of 1 as
		/// success.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("sms.dll")]
		[System.STAThread]
		public static extern uint Sms_Connection(string CopyRight,uint Com_Port,uint Com_BaudRate,out string Mobile_Type,out string CopyRightToCOM);
		[System.Runtime.InteropServices.DllImport("sms.dll")]
		public static extern uint Sms_Disconnection();
		[System.Runtime.InteropServices.DllImport("sms.dll")]
		public static extern uint Sms_Send(string Sms_TelNum,string Sms_Text);
		[System.Runtime.InteropServices.DllImport("sms.dll")]
		public static extern uint Sms_Receive(string Sms_Type,out string Sms_Text);
		[System.Runtime.InteropServices.DllImport("sms.dll")]
		public static extern uint Sms_Delete(string Sms_Index);
		[System.Runtime.InteropServices.DllImport("sms.dll")]
		public static extern uint Sms_AutoFlag();
		[System.Runtime.InteropServices.DllImport("sms.dll")]
		public static extern uint Sms_NewFlag();
			
               
		/// <summary>
		/// Starts as "no". It becomes "yes" after a successful Connection and "no" again after
		/// Disconnection.
		/// </summary>
		private static string isconn="no";

		/// <summary>
		/// 短信端口连接
		/// </summary>
		/// <returns>true or false</returns>
		public static bool Connection()
		{
			// Parsed to 1 and passed as the port number, with 9600 as the baud rate.
			String COM = "1";//"1"为Com1口 
			String Mobile_Type="";
			String CopyRightToCOM="";
			String CopyRight = "//示例公司(www.vendor.example)授权示例客户公司使用本产品//";
			// The two out strings are received but never read, because only the return code
			// decides success. On failure the flag keeps its old value.
			if(Sms_Connection(CopyRight,uint.Parse(COM),9600,out Mobile_Type,out CopyRightToCOM)==1)
			{
				isconn="yes";
				return true;
			}
			else
			{
				return false;
			}
			
		}
		/// <summary>
		/// 关闭短信猫端口
		/// </summary>
		/// <returns>true or false</returns>
		public static bool Disconnection()
		{
			
			try
			{
				// The native return code is ignored, so the flag is reset whenever the call does
				// not throw.
				Sms_Disconnection();
				isconn="no";
				return true;
			}
			catch (Exception ex)
			{
				Error.Log(ex.Message);
				return false;
			}
			
		}

		/// <summary>
		/// 发送短信
		/// </summary>
		/// <param name="TelNumber"></param>
		/// <param name="SMSText"></param>
		/// <returns>true or false</returns>
		public static bool Send(string TelNumber,string SMSText)
		{
			if (isconn=="no")
			{
				// The result of Connection is not checked here. Sms_Send runs either way and its
				// own return code decides the result.
				Connection();
			}

			// Only a return code of 1 counts as sent.
			return Sms_Send(TelNumber,SMSText)==1;
		}

		/// <summary>
		/// 添加短信
		/// </summary>
		/// <param name="SenderID"></param>
		/// <param name="ReceiverID"></param>
		/// <param name="ReceiverTEL"></param>
		/// <param name="Topic"></param>
		/// <param name="Content"></param>
		/// <param name="Status"></param>
		/// <param name="Type"></param>
		/// <param name="Sendtime"></param>
		/// <returns></returns>
		public bool AddSMS(string SenderID,string ReceiverID,string ReceiverTEL,string Topic,string Content,int Status,int Type,DateTime Sendtime)
		{
			// Builds eight input parameters with MakeInParam and runs SendNewSMS. Unlike the rest
			// of the class, a failure is rethrown wrapped with a message rather than returned as
			// false, so the method either returns true or throws.
			DataAccess da=new DataAccess();
			SqlParameter[] sqlParams ={
											  da.MakeInParam("@SenderID",  SqlDbType.VarChar, 10000, SenderID),
										      da.MakeInParam("@ReceiverID",  SqlDbType.VarChar, 10000, ReceiverID),
   										      da.MakeInParam("@ReceiverTEL",  SqlDbType.VarChar, 1000, ReceiverTEL),
											  da.MakeInParam("@Topic",  SqlDbType.VarChar, 10000, Topic),
											  da.MakeInParam("@Content",  SqlDbType.VarChar, 10000, Content),
											  da.MakeInParam("@Status",  SqlDbType.Int, 10000, Status),
											  da.MakeInParam("@Type",  SqlDbType.Int, 10000, Type),
											  da.MakeInParam("@Sendtime",  SqlDbType.DateTime, 10000, Sendtime)
									  };

				  
				    try
				    {
					    da.RunProc("SendNewSMS", sqlParams);
					    return true;
				    }
				    catch(Exception ex)
				    {
					    throw new Exception("短信发送错误",ex);
				    }
			
		}

		/// <summary>
		/// 根据用户ID得到发布的短信
		/// </summary>
		/// <param name="userid">用户ID</param>
		/// <returns>把发布的信息存入表中</returns>
		public static DataTable GetSMS(int userid)
		{
			DataSet MySet= null;
			// SenderName comes from oaUsers. ReceiverName is the phone number when Type is 1, the
			// receiver's TrueName when Type is 0, and null for any other Type. Zhuangtai maps
			// Status 0 and 1 to failure or success text. Style 20 into char(10) trims SendTime to
			// yyyy-mm-dd. Rows come newest SMSID first.
			string cmdText = "select SMSID,(SELECT TrueName FROM oaUsers WHERE UserID=SenderID) AS SenderName,ReceiverName=CASE Type WHEN 1 THEN ReceiverTEL WHEN 0 THEN (SELECT TrueName FROM oaUsers WHERE UserID=ReceiverID) END,Topic,Content,CONVERT(char(10), SendTime, 20) AS Sendtime,Type,ReceiverID,Zhuangtai=CASE Status WHEN 0 THEN '发送失败' WHEN 1 THEN '发送成功' END from oaSMS1 where SenderID="+userid+" order by SMSID desc";
			try 
			{
				MySet = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text,cmdText);
				// The table reference is taken before the finally block disposes the DataSet that
				// holds it.
				return MySet.Tables[0];
			}
			finally
			{
				if(MySet!=null)
				{
					MySet.Dispose();
				}
			}
		}
		/// <summary>
		/// 得到所有发布的短信
		/// </summary>
		/// <returns></returns>
		public static DataTable GetSMS()
		{
			DataSet MySet= null;
			// Same columns and order as the per-user overload, but with no filter, so every
			// sender's messages come back.
			string cmdText = "select SMSID,(SELECT TrueName FROM oaUsers WHERE UserID=SenderID) AS SenderName,ReceiverName=CASE Type WHEN 1 THEN ReceiverTEL WHEN 0 THEN (SELECT TrueName FROM oaUsers WHERE UserID=ReceiverID) END,Topic,Content,CONVERT(char(10), SendTime, 20) AS Sendtime,Type,ReceiverID,Zhuangtai=CASE Status WHEN 0 THEN '发送失败' WHEN 1 THEN '发送成功' END from oaSMS1 order by SMSID desc" ;
			try 
			{
				MySet = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text,cmdText);
				return MySet.Tables[0];
			}
			finally
			{
				if(MySet!=null)
				{
					MySet.Dispose();
				}
			}
		}

		/// <summary>
		/// 根据用户ID和ID得到发布的短信
		/// </summary>
		/// <param name="id">用户ID和ID和发布信息ID</param>
		/// <returns>把发布的信息存入表中</returns>
		public static DataTable GetSMS(int userid,int id)
		{
			DataSet MySet= null;
			// Filters on SMSID alone and does not use userid. The id is quoted as text, so id 12
			// gives SMSID='12'.
			string cmdText = "select SMSID,(SELECT TrueName FROM oaUsers WHERE UserID=SenderID) AS SenderName,ReceiverName=CASE Type WHEN 1 THEN ReceiverTEL WHEN 0 THEN (SELECT TrueName FROM oaUsers WHERE UserID=ReceiverID) END,Topic,Content,CONVERT(char(10), SendTime, 20) AS Sendtime,Type,ReceiverID,Zhuangtai=CASE Status WHEN 0 THEN '发送失败' WHEN 1 THEN '发送成功' END from oaSMS1 where SMSID='"+id+"' order by SMSID desc";
			try 
			{
				MySet = SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text,cmdText);
				return MySet.Tables[0];
			}
			finally
			{
				if(MySet!=null)
				{
					MySet.Dispose();
				}
			}
		}

		/// <summary>
		/// 删除数据
		/// </summary>
		/// <param name="IDS"> ID 号</param>
		/// <returns>返回真或者假</returns>
		public bool DelSMS(string[] IDS, out int n)
		{
			// Runs one parameterized delete per entry, each as its own call. A null entry is sent
			// as DBNull.
			foreach(string i in IDS)
			{
				SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.Text,"delete from oaSMS1 where SMSID=@SMSID",new SqlParameter[]{new SqlParameter("@SMSID",(object)i ?? DBNull.Value)});
			}
			// n is the count of ids passed in, not the count of rows deleted. Three ids where one
			// no longer exists still give n = 3.
			n = IDS.Length;
			return true;
		}


		/// <summary>
		/// 删除数据
		/// </summary>
		/// <param name="id"> ID 号</param>
		/// <returns>返回真或者假</returns>
		public bool DelSMS(int userid,int id)
		{
			// Deletes only a message that has this id and was sent by userid. It returns true even
			// when no row matched.
			SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString,CommandType.Text,"delete from oaSMS1 where SMSID='"+id+"' and SenderID="+userid);
			return true;
		}
			
	}
}
