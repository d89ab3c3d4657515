/*
 * Fills a picker grid with people, departments or companies, chosen by the query value t ("per",
 * "dept" or "com"). Each query returns ItemID, ItemName and Color columns. The DepartmentCode and
 * CompanyCode query values feed the SQL parameters. The query runs only on first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace ZenviVia.Web
{
    public class TreeList : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lblSubject;
        protected GridView Users;

        protected void Page_Load(object sender, EventArgs e)
        {
            string sqldefault = "";
            string f = "";
            // When t is missing or not one of the three values, lblSubject keeps its own text.
            if(!string.IsNullOrEmpty(Request.QueryString["t"]))
            {
                 f=Request.QueryString["t"];
                if(f=="per")
                {
                    lblSubject.Text="请选择人员";
                    // Lists users of one department, leaving out the administrator account and
                    // rows with isdel 1. PositionCode 3 shows black and others blue. Rows are
                    // ordered by PositionCode descending, then by name in Chinese stroke order.
                    sqldefault = "select u.UserID AS ItemID,u.TrueName AS ItemName,p.PositionCode,Color= case p.PositionCode when 3 then 'black' else 'blue' end from oaUsers u INNER JOIN oaptPositionUser p ON p.UserID = u.UserID where DeptCode = @DepartmentCode and u.username<>'administrator' and u.isdel<>1 ORDER BY p.PositionCode DESC,u.truename collate Chinese_PRC_Stroke_CS_AS_KS_WS";
                }
                else if(f=="dept")
                {
                     lblSubject.Text="请选择部门";
                    // Lists departments of one company, ordered by Sor descending and then by
                    // name.
                    sqldefault = "select DepartmentCode AS ItemID,DepartmentName AS ItemName,Color='black' from oaptDepartment where CompanyCode=@CompanyCode ORDER BY Sor Desc,DepartmentName";
                }
                else if(f=="com")
                {
                    lblSubject.Text="请选择公司名称";
                    // Lists all companies and needs no parameter.
                    sqldefault = "select CompanyCode AS ItemID,CompanyName AS ItemName,Color='black' from oaptCompany  ORDER BY Sor Desc";
                }
                
            }

            if (!IsPostBack)
            {
                using (SqlConnection myConnection = new SqlConnection(ZenviVia.Role.SystemConfig.ConnectionString))
                {
                    DataSet myDataSet = new DataSet();
                    SqlDataAdapter myCommand = new SqlDataAdapter(sqldefault, myConnection);
                    // Both parameters are added whatever the query is. The (object) cast lets ??
                    // combine a string with DBNull. A missing value becomes NULL, which under SQL
                    // Server's default ANSI_NULLS setting matches no row in an = comparison, so
                    // that list comes back empty.
                    myCommand.SelectCommand.Parameters.AddWithValue("@DepartmentCode", (object)Request.QueryString["DepartmentCode"] ?? DBNull.Value);
                    myCommand.SelectCommand.Parameters.AddWithValue("@CompanyCode", (object)Request.QueryString["CompanyCode"] ?? DBNull.Value);
                    myCommand.Fill(myDataSet);
                    // Fill without a table name creates one default table, read here by index.
                    Users.DataSource = myDataSet.Tables[0];
                    Users.DataBind();
                }
            }
        }
    }
}
