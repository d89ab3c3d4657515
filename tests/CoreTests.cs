using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Tests
{
    // The data classes against the SQL Server stand-in and MariaDB, as the started site uses them.
    public class CoreTests
    {
        [Fact]
        public void TextQueryNamesItsTableAfterTheTableArgument()
        {
            DataSet ds = new DataAccess().GetDataSet("UserName,TrueName", "oaUsers", "UserID=1");
            Assert.Equal("administrator", ds.Tables["oaUsers"].Rows[0]["UserName"]);
            Assert.Equal("管理员", ds.Tables["oaUsers"].Rows[0]["TrueName"]);
        }

        [Fact]
        public void ProceduresGiveBackOutputParameters()
        {
            int id = Db.NewUser("张三");
            Assert.Equal("张三", Users.UserGetTrueName(id.ToString()));
            Assert.Equal(new[] { Db.UserName(id), "办公室", "1", "员工" }, Users.UserGetInfo(id.ToString()));
            Assert.Equal("办公室", Department.GetDeptNameByUserID(id));
            Assert.Contains(id + ",", new Department().GetUserIDsByDeptID(1));
            Assert.Null(Users.UserGetInfo("999999"));
        }

        [Fact]
        public void LoginChecksTheEncryptedPasswordAndCountsTheDay()
        {
            int id = Db.NewUser("李四");
            string name = Db.UserName(id);
            Assert.Null(Users.Login(name, Tools.Encrypt("wrong"), "127.0.0.1"));
            Assert.Equal(id.ToString(), Users.Login(name, Tools.Encrypt("pw"), "127.0.0.1"));
            Assert.Equal(id.ToString(), Users.Login(name, Tools.Encrypt("pw"), "127.0.0.1"));
            // LoginCount.aspx's DATEPART statement: one row for today, however often the user logged in
            DataSet ds = new DataAccess().getDataSet("select DATEPART(day,LoginDate)  from oaLoginCount where DATEPART(month,LoginDate)=" + DateTime.Now.Month
                + " and DATEPART(year,LoginDate)=" + DateTime.Now.Year + " and userid=" + id);
            Assert.Single(ds.Tables[0].Rows);
            Assert.Equal(DateTime.Now.Day, Convert.ToInt32(ds.Tables[0].Rows[0][0]));
        }

        [Fact]
        public void MariaDbErrorArrivesAsSqlException()
        {
            var e = Assert.Throws<SqlException>(() => SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.Text, "select * from oaNoSuchTable"));
            Assert.Contains("doesn't exist", e.Message);
            // the pooled connection still works
            Assert.Equal(1, Convert.ToInt32(SqlHelper.ExecuteScalar(SystemConfig.ConnectionString, CommandType.Text, "select count(*) from oaUsers where UserID=1")));
        }

        [Fact]
        public void ParametersCanBeReusedAfterACommand()
        {
            var p = new[] { new SqlParameter("@UserID", SqlDbType.Int) { Value = 1 } };
            SqlHelper.ExecuteDataset(SystemConfig.ConnectionString, CommandType.StoredProcedure, "GetUserNameByUserID", p);
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.StoredProcedure, "GetUserNameByUserID", p))
            {
                Assert.True(dr.Read());
                Assert.Equal("administrator", dr.GetString(0));
            }
        }

        [Fact]
        public void PermitsComeFromUserRolePositionAndProjectRows()
        {
            int id = Db.NewUser("王五");
            Assert.Equal("", Users.GetAllPer(id.ToString()));
            // UserManage.aspx appends permits with T-SQL string concatenation (PermitCode=PermitCode+'...')
            new DataAccess().UpdateRow("oaptUserPermit", " PermitCode=PermitCode+'2,3,' WHERE UserID in( " + id + ")");
            new DataAccess().insertRow("oaptPositionPermit", "PermitCode,PositionCode", "'1,',3");
            Assert.Equal("1,2,3", Users.GetAllPer(id.ToString()));
            Assert.True(Users.IsPermit(id.ToString(), "Message_List"));
            new DataAccess().UpdateRow("oaptUserPermit", "LimitCode='1,' WHERE UserID=" + id);
            Assert.False(Users.IsPermit(id.ToString(), "Message_List"));
            new DataAccess().UpdateRow("DELETE FROM oaptPositionPermit WHERE PositionCode=3");
        }

        [Fact]
        public void RewritesBracketsTopAndGetDate()
        {
            // UserSetting.aspx: [AuthID], TOP 1 and GETDATE()
            int owner = Db.NewUser("赵六"), me = Db.NewUser("钱七");
            string sql = "SELECT top 1  oaUsers.TrueName, oaptUserAuthorized.UserID FROM oaptUserAuthorized INNER JOIN oaUsers ON oaptUserAuthorized.UserID = oaUsers.UserID "
                + " WHERE (oaptUserAuthorized.StarTime < GETDATE()) AND (oaptUserAuthorized.EndTime > GETDATE()) AND oaptUserAuthorized.[AuthID] = " + me;
            Assert.Empty(new DataAccess().getDataSet(sql).Tables[0].Rows);
            new DataAccess().insertRow("oaptUserAuthorized", "UserID,AuthID,PermitCode,StarTime,EndTime",
                owner + "," + me + ",'2,','" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm") + "','" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm") + "'");
            new DataAccess().insertRow("oaptUserAuthorized", "UserID,AuthID,PermitCode,StarTime,EndTime",
                owner + "," + me + ",'2,','" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm") + "','" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm") + "'");
            DataTable t = new DataAccess().getDataSet(sql).Tables[0];
            Assert.Single(t.Rows);
            Assert.Equal("赵六", t.Rows[0][0]);
        }

        [Fact]
        public void RewritesTopInTheRankCheck()
        {
            // Users.UserUpPos: SELECT TOP 1 ... ORDER BY PositionOrder; 总经理 (1) ranks above 员工 (10), 员工 does not
            Assert.True(Users.UserUpPos(1, "员工"));
            Assert.False(Users.UserUpPos(Db.NewUser("孙八"), "员工"));
        }
    }
}
