/*
 * Handles trial sign-ups. AddNewTry saves the applicant's form fields through a stored procedure
 * and returns the new key. CheckPass approves a pending oaTrial row: it creates a user with a
 * random name and password, mails the credentials, writes default permission rows and marks the
 * trial passed. MakePassword builds the password from a cryptographic random source, and SendMail
 * delivers the message over SMTP. Failures land in two places: AddNewTry writes the private
 * _error, and CheckPass writes the public ErrorMessage.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Security.Cryptography;
using ZenviVia.Data;

namespace ZenviVia.Role
{
	public class Try
	{
		#region 私有字段
		/// <summary>
		/// The procedure name and parameter names used by AddNewTry. Each @ name is filled from the
		/// field with the matching name.
		/// </summary>
		private const string ADD_NEW_TRY = "AddNewTry";
		private const string COMPANY = "@company";
		private const string NAME = "@name";
		private const string STATION = "@station";
		private const string EMAIL = "@email";
		private const string PHONE = "@phone";

		private const string WebSite="@web";
		private const string GSATT="@gsatt";
		private const string GSGM="@gsgm";
		private const string YEAR="@year";
		private const string XMYS="@xmys";
		private const string PROVINCE="@province";
		private const string ADDRESS="@address";
		private const string SUMMARY="@summary";
		private const string VISITFROM="@visitfrom";
		private const string NOTE = "@note";
		private const string PKID = "@PKID";
		private string company;
		private string name;
		private string station;
		private string email;
		private string phone;
		private string web;
		private string gsatt;
		private string gsgm;
		private string year;
		private string xmys;
		private string province;
		private string address;
		private string summary;
		private string visitfrom;
		private string note;
		public string ErrorMessage;
		/// <summary>
		/// Written only when AddNewTry fails; nothing in this class reads it back.
		/// </summary>
		private string _error = "";
		#endregion

		DataAccess access=new DataAccess();

		public Try()
		{
		}

		public string CompanyAttribute
		{
			get{return company;}
			set{company = value;}
		}
		public string NameAttribute
		{
			get{return name;}
			set{name = value;}
		}
		public string StationAttribute
		{
			get{return station;}
			set{station = value;}
		}
		public string EmailAttribute
		{
			get{return email;}
			set{email = value;}
		}
		public string PhoneAttribute
		{
			get{return phone;}
			set{phone = value;}
		}
		public string WebAttribute
		{
			get{return web;}
			set{web = value;}
		}
		public string GsattAttribute
		{
			get{return gsatt;}
			set{gsatt = value;}
		}
		public string GsgmAttribute
		{
			get{return gsgm;}
			set{gsgm = value;}
		}
		public string YearAttribute
		{
			get{return year;}
			set{year = value;}
		}
		public string XmysAttribute
		{
			get{return xmys;}
			set{xmys = value;}
		}
		public string ProvinceAttribute
		{
			get{return province;}
			set{province = value;}
		}
		public string AddressAttribute
		{
			get{return address;}
			set{address = value;}
		}
		public string SummaryAttribute
		{
			get{return summary;}
			set{summary = value;}
		}
		public string VisitfromAttribute
		{
			get{return visitfrom;}
			set{visitfrom = value;}
		}
		public string NoteAttribute
		{
			get{return note;}
			set{note = value;}
		}

		public bool AddNewTry(out int id)
		{
			// id stays 0 unless the procedure completes and its output value converts.
			id = 0;
			SqlConnection myConn = new SqlConnection(SystemConfig.ConnectionString);
			
			try
			{
				SqlCommand myCmd = new SqlCommand(ADD_NEW_TRY,myConn);
				myCmd.CommandType = CommandType.StoredProcedure;
				myCmd.Parameters.Add(COMPANY,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(NAME,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(STATION,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(EMAIL,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(PHONE,SqlDbType.NVarChar,50);
			
				myCmd.Parameters.Add(WebSite,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(GSATT,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(GSGM,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(YEAR,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(XMYS,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(PROVINCE,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(ADDRESS,SqlDbType.NVarChar,255);
				myCmd.Parameters.Add(SUMMARY,SqlDbType.NText);
				myCmd.Parameters.Add(VISITFROM,SqlDbType.NVarChar,50);
				myCmd.Parameters.Add(NOTE,SqlDbType.NText);
				// PKID is an output parameter, so it holds the new key only after ExecuteNonQuery
				// has run.
				myCmd.Parameters.Add(PKID,SqlDbType.Int).Direction = ParameterDirection.Output;
				myCmd.Parameters[COMPANY].Value = company;
				myCmd.Parameters[NAME].Value = name;
				myCmd.Parameters[STATION].Value = station;
				myCmd.Parameters[EMAIL].Value = email;
				myCmd.Parameters[PHONE].Value = phone;
				
				myCmd.Parameters[WebSite].Value=web;
				myCmd.Parameters[GSATT].Value=gsatt;
				myCmd.Parameters[GSGM].Value=gsgm;
				myCmd.Parameters[YEAR].Value=year;
				myCmd.Parameters[XMYS].Value=xmys;
				myCmd.Parameters[PROVINCE].Value=province;
				myCmd.Parameters[ADDRESS].Value=address;
				myCmd.Parameters[SUMMARY].Value=summary;
				myCmd.Parameters[VISITFROM].Value=visitfrom;
				myCmd.Parameters[NOTE].Value=note;
				myConn.Open();
				myCmd.ExecuteNonQuery();
				// If the procedure left PKID as DBNull, Convert.ToInt32 throws. The catch then
				// returns false with id still 0.
				id = Convert.ToInt32(myCmd.Parameters[PKID].Value);
				return true;
			}
			catch(Exception e)
			{
				_error = e.Message;
				return false;
			}
			finally
			{
				// Runs on both success and failure. Close on a connection that never opened does
				// not throw.
				myConn.Close();
			}
		}
		//审核
		public bool CheckPass(int id)
		{
			DataAccess da;
			string strSql;
			DataSet set;
			bool IsSucceed;
			try
			{
				da=new DataAccess();
				// Selects only rows still pending (IsPass=0). A second approval of the same id
				// finds nothing and returns false.
				strSql="Select Email,Name from oaTrial WHERE id="+id +" AND IsPass=0";
				set=da.getDataSet(strSql,"oaTrial");
				if(set.Tables[0].Rows.Count>0)
				{
					IsSucceed=false;
					string MyMail=set.Tables[0].Rows[0][0].ToString();
					string MyUserName=set.Tables[0].Rows[0][1].ToString();
					Random MyIdGen=new Random();
					// Next(1000000000) yields 0 to 999999999, so the user name is the prefix
					// followed by one to nine digits.
					string JhCode=MyIdGen.Next(1000000000).ToString();
					string UserName="priratia_"+JhCode;
					string chars="abcdefghijklmnopqrstuvwxyz0123456789";
					// Six characters drawn from lowercase letters and digits.
					string Password=MakePassword(chars,6);
					string OfficeTel="";
					string Sex="";
					string RoleID="77";
					//发送账号和密码
					string mailbody="您好，感谢您注册AoboSoft，下面为您的帐号和密码，您可以到http://203.0.113.10:8000 上直接登录试用</br>用户名："+UserName+"，密码："+Password;//正文
					// The password is stored through Tools.Encrypt, while the plain text goes into
					// the mail body. The email and name come from the trial row.
					IsSucceed=da.insertUser(UserName,Tools.Encrypt(Password),MyMail,OfficeTel,Sex,RoleID,MyUserName);
					if(IsSucceed)
					{
						// The SendMail result is not checked, so approval goes on whether or not
						// the mail was sent.
						SendMail(MyMail,mailbody);
						set.Reset();
						// Finds the new user's id by the generated user name and reads the first
						// row returned.
						set=da.getDataSet("select UserID from oaUsers where UserName='"+UserName+"'","oaUsers");
						int UID=Convert.ToInt32(set.Tables[0].Rows[0][0].ToString());
						DateTime nowT=System.DateTime.Now;
						//设置默认权限
						da.insertRow("oaptUserPermit","UserID,RoleCode,PositionCode,ProjectCode,PermitCode",UID+",'13,','3,','1,',''");
						da.insertRow("oaptPositionUser","UserID,PositionCode",UID+",'3'");
						da.UpdateRow("oaTrial"," IsPass=1,UserID="+UID+",PassTime='"+nowT.ToString("yyyy-MM-dd")+"' WHERE id="+id);
					
					}
					else
					{
						IsSucceed=false;
					}
				}
				else
				{
					IsSucceed=false;
				}
			}
			catch(Exception e)
			{
				ErrorMessage=e.Message;
				IsSucceed=false;
			}
			// True only when a pending row existed, insertUser succeeded and none of the later
			// steps threw.
			return IsSucceed;
		}
		/// <summary>
		/// For each character it draws four bytes, reads them as a UInt32 and takes the remainder
		/// by the set's length. With the 36-character set, a value of 100 gives index 28, which is
		/// '2'. An empty set throws on the division, and pwdlen of 0 or less returns an empty
		/// string.
		/// </summary>
		public static string MakePassword(string pwdchars,int pwdlen)
		{
			string tmpstr="" ;
			int iRandNum;
			RNGCryptoServiceProvider rnd=new RNGCryptoServiceProvider();
			byte[] buffer=new byte[4];
			//产生规定位数的字符串
			for(int i=0;i<pwdlen;i++)
			{
				rnd.GetBytes(buffer);
				iRandNum=(int)(BitConverter.ToUInt32(buffer,0)%(uint)pwdchars.Length);
				tmpstr+=pwdchars[iRandNum];
			}
			return tmpstr;
		}

		/// <summary>
		/// 发送邮件
		/// </summary>
		/// <returns></returns>
		public bool SendMail(string email,string body)
		{
			try
			{
				// Builds a message with a fixed sender and subject. Any exception, including a
				// malformed recipient address, returns false.
				System.Net.Mail.MailMessage Message=new System.Net.Mail.MailMessage();
				Message.From= new MailAddress("sender@mail.example","PriratiaSoft");
				Message.To.Add (new System.Net.Mail.MailAddress(email));
				Message.Subject = "来自AoboSoft的邮件";
				Message.Body = body;
				SmtpClient Client = new SmtpClient("smtp.163.com");
				Client.UseDefaultCredentials = true;
				// Assigning Credentials after UseDefaultCredentials replaces the default
				// credentials, so this explicit pair is what the client sends.
				Client.Credentials = new System.Net.NetworkCredential("sender@mail.example","YOUR_SMTP_PASSWORD");
				Client.EnableSsl = true;
				Client.Send(Message);
				return true;
			}
			catch(Exception)
			{
				return false;
			}

		}
	}
}
