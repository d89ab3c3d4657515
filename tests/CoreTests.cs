/*
 * Calls the user, department and permit classes directly, without the web pages. Users made by
 * Db.NewUser are read back through the Users and Department lookups. Permits are assembled from
 * user and position rows, then narrowed by a limit code.
 */
using Xunit;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Tests
{
    // The data classes against the SQL Server stand-in and MariaDB, as the started site uses them.
    public class CoreTests
    {
        [Fact]
        public void ProceduresGiveBackOutputParameters()
        {
            int id = Db.NewUser("张三");
            Assert.Equal("张三", Users.UserGetTrueName(id.ToString()));
            // UserGetInfo returns four strings for a known user; an unknown id gives null rather
            // than an empty array.
            Assert.Equal(new[] { Db.UserName(id), "办公室", "1", "员工" }, Users.UserGetInfo(id.ToString()));
            Assert.Equal("办公室", Department.GetDeptNameByUserID(id));
            Assert.Contains(id + ",", new Department().GetUserIDsByDeptID(1));
            Assert.Null(Users.UserGetInfo("999999"));
        }

        [Fact]
        public void PermitsComeFromUserRolePositionAndProjectRows()
        {
            int id = Db.NewUser("王五");
            // A new user starts with an empty permit string.
            Assert.Equal("", Users.GetAllPer(id.ToString()));
            // UserManage.aspx appends permits with T-SQL string concatenation (PermitCode=PermitCode+'...')
            new DataAccess().UpdateRow("oaptUserPermit", " PermitCode=PermitCode+'2,3,' WHERE UserID in( " + id + ")");
            new DataAccess().insertRow("oaptPositionPermit", "PermitCode,PositionCode", "'1,',3");
            // The user's '2,3,' and position 3's '1,' are merged into 1,2,3, with no trailing
            // comma.
            Assert.Equal("1,2,3", Users.GetAllPer(id.ToString()));
            Assert.True(Users.IsPermit(id.ToString(), "Message_List"));
            new DataAccess().UpdateRow("oaptUserPermit", "LimitCode='1,' WHERE UserID=" + id);
            // Message_List, granted above, is refused once LimitCode lists 1, so limit codes take
            // away permits the user otherwise holds.
            Assert.False(Users.IsPermit(id.ToString(), "Message_List"));
            // Removes the position row so that users with position 3 in other tests do not inherit
            // permit 1.
            new DataAccess().UpdateRow("DELETE FROM oaptPositionPermit WHERE PositionCode=3");
        }
    }
}
