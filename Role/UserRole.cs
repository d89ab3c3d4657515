/*
 * Checks a user name and password pair against oaUsers and reads plan rows through DataAccess.
 */
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;

namespace ZenviVia.Role
{
	public class UserRole
	{
		public string ErrorMessage;
		private DataAccess da_obj=new DataAccess();
		public UserRole()
		{

		}
		/// <summary>
		/// chk user Login
		/// </summary>
		/// <param name="u_name"></param>
		/// <param name="u_pass"></param>
		/// <returns></returns>
		public bool chkUserLogin(string u_name,string u_pass)
		{
			SqlParameter[] sqlParams = new SqlParameter[2];
			// Null arguments become empty strings, so both parameters always carry a value.
			// Password is compared exactly as stored, so callers must pass it in its stored form.
			sqlParams[0] = new SqlParameter("@UserName",u_name ?? "");
			sqlParams[1] = new SqlParameter("@Password",u_pass ?? "");
			DataSet set=SqlHelper.ExecuteDataset(SystemConfig.ConnectionString,CommandType.Text,"select UserName,Password from oaUsers where UserName=@UserName AND Password=@Password",sqlParams);
			// True when at least one row matches both name and password.
			return set.Tables[0].Rows.Count>0;
		}
		/// <summary>
		/// 获取Plan 
		/// </summary>
		/// <param name="u_name"></param>
		/// <returns></returns>
		public DataTable planInfo(string u_name)
		{
			// u_name is not used; the 1=1 condition returns every plan row with the five listed
			// columns.
			DataSet set=this.da_obj.getDataSet("PlanID,PlanName,PlanBeginDate,PlanEndDate,PlanCreaterName","oaPlan","1=1");
			return set.Tables[0];
		}
	}
}
