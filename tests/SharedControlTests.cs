/*
 * Checks, over HTTP, the JSON web methods behind the cascading company, department and person
 * lists, and the Treelist, TreeView and TreeViewTest picker pages. A static constructor inserts
 * one company, one department under it and one user in that department, each with a Db.Unique
 * name, and keeps their codes in static fields that both tests read. Each test logs in as the
 * default administrator and asserts that the replies pair those names with those codes. It also
 * asserts that the administrator's own department and name are left out.
 */
using System;
using Xunit;
using ZenviVia.Data;

namespace ZenviVia.Tests
{
    // Part B: the cascading lists' web service and the pickers, on a company, department and person the test makes.
    public class SharedControlTests
    {
        /// <summary>
        /// Codes of the rows made in the static constructor, read back from the database after each
        /// insert and shared by both tests.
        /// </summary>
        static int company, dept, person;
        /// <summary>
        /// Each name gets a fixed prefix through Db.Unique, and the constructor then looks each row
        /// up by that name to learn its code.
        /// </summary>
        static readonly string companyName = Db.Unique("公司"), deptName = Db.Unique("部门"), personName = Db.Unique("人");

        /// <summary>
        /// Runs once before the first test of the class, and its order is forced: the department
        /// row needs the company's code, and the new user needs the department's code.
        /// </summary>
        static SharedControlTests()
        {
            var da = new DataAccess();
            da.insertRow("oaptCompany", "CompanyName,Sor", "'" + companyName + "',0");
            // The generated CompanyCode is not returned by insertRow, so it is read back by the
            // name just inserted.
            company = Convert.ToInt32(Db.Scalar("select CompanyCode from oaptCompany where CompanyName='" + companyName + "'"));
            da.insertRow("oaptDepartment", "DepartmentName,CompanyCode", "'" + deptName + "'," + company);
            dept = Convert.ToInt32(Db.Scalar("select DepartmentCode from oaptDepartment where DepartmentName='" + deptName + "'"));
            person = Db.NewUser(personName, dept);
        }

        /// <summary>
        /// Posts the body the cascading lists send: knownCategoryValues carries the parent choices
        /// as "Name:value;" pairs, and category is sent as x. Each call logs in anew as the
        /// administrator and returns the raw JSON text for substring checks.
        /// </summary>
        static string Service(string method, string knownCategoryValues)
        {
            return Site.LoggedIn().PostJson("/plan/AutoComplete.asmx/" + method, "{\"knownCategoryValues\":\"" + knownCategoryValues + "\",\"category\":\"x\"}");
        }

        [Fact]
        public void ServiceGivesCompaniesDepartmentsAndPeople()
        {
            // An empty knownCategoryValues asks for the top level, and the company must appear as
            // a name/value pair with its code quoted as a string.
            Assert.Contains("{\"name\":\"" + companyName + "\",\"value\":\"" + company + "\"", Service("GetDropDownMethod", ""));
            string depts = Service("GetDropDownDeptMethod", "Company:" + company + ";");
            // The department list for one company includes an all-departments entry but not 办公室,
            // the administrator's department as StartTests shows it.
            Assert.Contains("\"name\":\"所有部门\"", depts);
            Assert.Contains("{\"name\":\"" + deptName + "\",\"value\":\"" + dept + "\"", depts);
            Assert.DoesNotContain("办公室", depts);
            // People need both the Company and Dept keys, and 管理员, the administrator, must not
            // appear because he is not in this department.
            string people = Service("GetDropDownPersonMethod", "Company:" + company + ";Dept:" + dept + ";");
            Assert.Contains("{\"name\":\"" + personName + "\",\"value\":\"" + person + "\"", people);
            Assert.DoesNotContain("管理员", people);
            // without a department, no list
            Assert.Contains("\"d\":null", Service("GetDropDownPersonMethod", "Company:" + company + ";"));
        }

        [Fact]
        public void PickersListPeopleDepartmentsAndCompanies()
        {
            // A second user, whose name holds a single quote, checks how each page escapes that
            // quote.
            int odd = Db.NewUser("欧'阳", dept);
            Site s = Site.LoggedIn();
            // Treelist writes one JavaScript new Array(code, name) per row, chosen by the t kind
            // and filtered by the parent code in the query.
            Assert.Contains("new Array('" + person + "','" + personName + "')", s.Get("/Treelist.aspx?t=per&DepartmentCode=" + dept));
            Assert.Contains("new Array('" + dept + "','" + deptName + "')", s.Get("/Treelist.aspx?t=dept&CompanyCode=" + company));
            Assert.Contains("new Array('" + company + "','" + companyName + "')", s.Get("/Treelist.aspx?t=com"));
            // The name and id query values become the opener form's target fields in the link
            // script, and the quotes come back HTML-encoded as &#39;.
            Assert.Contains("[&#39;DeptName&#39;].value=&#39;" + deptName + "&#39;;opener.document.aspnetForm[&#39;DeptCode&#39;].value=&#39;" + dept + "&#39;",
                s.Get("/TreeView.aspx?name=DeptName&id=DeptCode"));
            // the target fields are this visitor's own
            Assert.DoesNotContain("DeptName", Site.LoggedIn().Get("/TreeView.aspx"));
            // TreeViewTest renders the whole tree: company names, and for each person a link whose
            // script sets window.returnValue to the code and name array.
            string tree = s.Get("/TreeViewTest.aspx");
            Assert.Contains(companyName, tree);
            Assert.Contains("var a=new Array('" + person + "','" + personName + "')", tree);
            Assert.Contains("new Array('" + odd + "','欧\\u0027阳');window.returnValue = a;window.close();return false;\">欧&#39;阳</a>", tree);
        }
    }
}
