/*
 * Script-callable ASP.NET web service that supplies suggestion lists and cascading drop-down
 * options for plan pages, from AjaxControlToolkit AutoComplete and CascadingDropDown controls.
 * Year and random-text suggestions are built in memory. Company, department and person options
 * come from DataAccess queries. A department call receives the chosen company in
 * knownCategoryValues, and a person call receives the chosen department. The session-enabled
 * methods read Session["userid"] and Session["PermitCode"] and merge permission-based results with
 * the id lists stored for the current user in oaPlanView. Each call creates its own DataAccess,
 * and the methods share no state apart from the ToIdList helper.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;
using System.Web.UI;
using ZenviVia.Role;
using AjaxControlToolkit;
using ZenviVia.Data;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace ZenviVia.Web.plan
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class AutoComplete : System.Web.Services.WebService
    {
        /// <summary>
        /// Rebuilds a comma-separated list so it keeps only entries that int.TryParse accepts, each
        /// followed by a comma. For example, "3, 5,x" becomes "3,5,", because the default integer
        /// style allows the space before 5 and "x" is dropped. An empty or all-invalid input gives
        /// "". Callers append "0" after the result, so the SQL IN list is "3,5,0" or just "0" and
        /// is never empty.
        /// </summary>
        private static string ToIdList(string ids)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string part in ids.Split(','))
            {
                int id;
                if (int.TryParse(part, out id))
                {
                    sb.Append(id).Append(',');
                }
            }
            return sb.ToString();
        }

        [WebMethod]
        public string[] GetCompletionList(string prefixText, int count)
        {
            // A count of 0 falls back to ten suggestions. A negative count is not replaced here.
            if (count == 0)
            {
                count = 10;
            }
            Random random = new Random();

            List<string> items = new List<string>(count);

            for (int i = 0; i < count; i++)
            {
                // Random.Next excludes its upper bound, so c1 is a code from 65 to 89 (A to Y) and
                // c2 and c3 are codes from 97 to 121 (a to y). Each suggestion is the prefix plus
                // three random letters, and the database is not consulted.
                char c1 = (char)random.Next(65, 90);
                char c2 = (char)random.Next(97, 122);
                char c3 = (char)random.Next(97, 122);
                items.Add(prefixText + c1 + c2 + c3);
            }

            return items.ToArray();
        }

        /// <summary>
        /// Builds year suggestions from a two-character prefix. A count of 0 means eight items.
        /// </summary>
        [WebMethod]
        public string[] GetYear(string prefixText, int count)
        {

            if (count == 0)
            {
                count = 8;
            }

            List<string> items = new List<string>(count);

            for (int i = 0; i < count; i++)
            {
                // With prefix "20" and count 8, i=0 gives "2007" and i=1..7 give "2001" to "2007".
                // Any other prefix gets "9" plus i appended, so "19" gives "1990" to "1997". When
                // i reaches 10, the result has five digits, for example "20010".
                if (prefixText == "20")
                {

                    if (i == 0)
                    {
                        items.Add(prefixText + "07");
                    }

                    else
                    {
                        items.Add(prefixText+"0"+i);
                    }

                }

                else
                {
                    items.Add(prefixText+"9" +  i);
                }
            }

            return items.ToArray();
        }


        /// <summary>
        /// Lists every company from oaptCompany, with the name as the text and CompanyCode as the
        /// value, and adds no placeholder entry.
        /// </summary>
        [WebMethod]
        public CascadingDropDownNameValue[] GetDropDownMethod()
        {
            DataAccess da = new DataAccess();
            // The "1=1" condition matches every row, and the filter argument also carries the
            // ORDER BY clause. Companies come in descending Sor order, with ties broken by name.
            DataTable dtControler = da.GetDataSet("CompanyName,CompanyCode", "oaptCompany", " 1=1 Order by Sor desc,CompanyName").Tables[0];
            List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
            foreach (DataRow dr in dtControler.Rows)
            {
                values.Add(new CascadingDropDownNameValue(dr["CompanyName"].ToString(), dr["CompanyCode"].ToString()));
            }
            return values.ToArray();
        }

        /// <summary>
        /// Same company list as GetDropDownMethod, but preceded by a prompt entry whose value is
        /// "0".
        /// </summary>
        [WebMethod]
        public CascadingDropDownNameValue[] GetDropDownMethod3()
        {
            DataAccess da = new DataAccess();
            DataTable dtControler = da.GetDataSet("CompanyName,CompanyCode", "oaptCompany", " 1=1 Order by Sor desc,CompanyName").Tables[0];
            List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
            values.Add(new CascadingDropDownNameValue("请选择公司", "0"));
            foreach (DataRow dr in dtControler.Rows)
            {
                values.Add(new CascadingDropDownNameValue(dr["CompanyName"].ToString(), dr["CompanyCode"].ToString()));
            }
            return values.ToArray();
        }

        /// <summary>
        /// Identical to GetDropDownMethod3: a "0" prompt entry followed by all companies in Sor
        /// order.
        /// </summary>
        [WebMethod]
        public CascadingDropDownNameValue[] GetDropDownMethod2()
        {
            DataAccess da = new DataAccess();
            DataTable dtControler = da.GetDataSet("CompanyName,CompanyCode", "oaptCompany", " 1=1 Order by Sor desc,CompanyName").Tables[0];
            List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
            values.Add(new CascadingDropDownNameValue("请选择公司", "0"));
            foreach (DataRow dr in dtControler.Rows)
            {
                values.Add(new CascadingDropDownNameValue(dr["CompanyName"].ToString(), dr["CompanyCode"].ToString()));
            }
            return values.ToArray();
        }

        /// <summary>
        /// Child drop-down that lists the departments of the company chosen in the parent control.
        /// An "all departments" entry with value "0" comes first.
        /// </summary>
        [WebMethod]
        public CascadingDropDownNameValue[] GetDropDownDeptMethod(string knownCategoryValues, string category)
        {           
            DataTable dtBook = new DataTable();
            // CascadingDropDown passes parent selections as "category:value;" pairs. For example,
            // "Company:3;" parses to the single value "3".
            StringDictionary kv = CascadingDropDown.ParseKnownCategoryValuesString(knownCategoryValues);
         
           int CompanyCode;
           string[] temp = { "0" };
           // Returns null when no parent value has been selected yet.
           if (kv.Count == 0)
           {
               return null;
           }
            // temp has exactly one slot, so only a single parent category value fits. The category
            // name itself is ignored.
            kv.Values.CopyTo(temp, 0);
           // If the value does not parse as an integer, CompanyCode stays 0 and the query looks
           // for departments with CompanyCode=0.
           int.TryParse(temp[0], out CompanyCode);
           DataAccess da = new DataAccess();
           dtBook = da.GetDataSet("DepartmentName,DepartmentCode", "oaptDepartment", " CompanyCode=" + CompanyCode + " ORDER BY Sor Desc,DepartmentName").Tables[0];
           List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
           values.Add(new CascadingDropDownNameValue("所有部门", "0"));
            foreach (DataRow dr in dtBook.Rows)
            {
                values.Add(new CascadingDropDownNameValue(dr["DepartmentName"].ToString(), dr["DepartmentCode"].ToString()));
            }
            return values.ToArray();

        }

        /// <summary>
        /// Same department lookup as GetDropDownDeptMethod, but without the leading "0" entry.
        /// </summary>
        [WebMethod]
        public CascadingDropDownNameValue[] GetDropDownDeptMethod2(string knownCategoryValues, string category)
        {
            DataTable dtBook = new DataTable();
            StringDictionary kv = CascadingDropDown.ParseKnownCategoryValuesString(knownCategoryValues);
            
            int CompanyCode;
            string[] temp = { "0" };
            if (kv.Count == 0)
            {
                return null;
            }
            kv.Values.CopyTo(temp, 0);
            int.TryParse(temp[0], out CompanyCode);
            DataAccess da = new DataAccess();
            dtBook = da.GetDataSet("DepartmentName,DepartmentCode", "oaptDepartment", " CompanyCode=" + CompanyCode + " ORDER BY Sor Desc,DepartmentName").Tables[0];
            List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
            foreach (DataRow dr in dtBook.Rows)
            {
                values.Add(new CascadingDropDownNameValue(dr["DepartmentName"].ToString(), dr["DepartmentCode"].ToString()));
            }
            return values.ToArray();
        }

        /// <summary>
        /// Lists active users (isdel=0) of the department chosen in the "Dept" parent category. An
        /// "all people" entry with value "0" comes first.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CascadingDropDownNameValue[] GetDropDownPersonMethod(string knownCategoryValues)
        {         
                DataTable dtBook = new DataTable();
                StringDictionary kv = CascadingDropDown.ParseKnownCategoryValuesString(knownCategoryValues);
               int DeptCode=0;
               // Returns null unless a "Dept" key is present and its value parses as an integer.
               if (kv.ContainsKey("Dept") && int.TryParse(kv["Dept"], out DeptCode))
               {
                   DataAccess da = new DataAccess();
                   // Because oaptPositionUser is joined, a user with several positions yields
                   // several rows. DISTINCT over name, id and PositionOrder collapses only rows
                   // whose PositionOrder is equal. Results are ordered by position, then name.
                   dtBook = da.GetDataSet("distinct u.TrueName,u.UserId,pos.PositionOrder", "oaUsers u inner join oaptPositionUser p  on p.UserID=u.UserID INNER JOIN oaptPosition as pos on p.positioncode=pos.positioncode ",
                       " u.isdel=0 and u.DeptCode=" + DeptCode + " order by pos.PositionOrder,u.TrueName ").Tables[0];
                   List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
                   values.Add(new CascadingDropDownNameValue("所有人员", "0"));
                   foreach (DataRow dr in dtBook.Rows)
                   {
                       values.Add(new CascadingDropDownNameValue(dr["TrueName"].ToString(), dr["UserId"].ToString()));
                   }
                   return values.ToArray();
               }
               return null;
        }

        [WebMethod(EnableSession = true)]
        public CascadingDropDownNameValue[] GetWithoutMyselfMethod(string knownCategoryValues)
        {             
                DataTable dtBook = new DataTable();
                StringDictionary kv = CascadingDropDown.ParseKnownCategoryValuesString(knownCategoryValues);
               int DeptCode=0;
               if (kv.ContainsKey("Dept") && int.TryParse(kv["Dept"], out DeptCode))
               {
                   DataAccess da = new DataAccess();
                   // Like GetDropDownPersonMethod, but this query excludes the user named
                   // administrator and has no DISTINCT, so one row is added per position. Names
                   // are sorted with a case-, accent-, kana- and width-sensitive SQL Server
                   // Chinese collation.
                   dtBook =
                   da.GetDataSet("u.TrueName,u.UserId,pos.PositionOrder", "oaUsers u inner join oaptPositionUser p  on p.UserID=u.UserID INNER JOIN oaptPosition as pos on p.positioncode=pos.positioncode "," u.isdel=0 and u.DeptCode=" + DeptCode + " and u.username<>'administrator' and u.isdel<>1 ORDER BY pos.PositionOrder ASC,u.truename collate Chinese_PRC_CS_AS_KS_WS ").Tables[0];
                   List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
                   values.Add(new CascadingDropDownNameValue("所有人员", "0"));
                   foreach (DataRow dr in dtBook.Rows)
                   {
                       values.Add(new CascadingDropDownNameValue(dr["TrueName"].ToString(), dr["UserId"].ToString()));
                   }
                   return values.ToArray();
               }

               return null;


        }

        /// <summary>
        /// Lists the people of the chosen department whom the current user controls according to
        /// the ctluser list in oaPlanView. If that yields nobody, it lists every active member of
        /// the department instead.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public CascadingDropDownNameValue[] GetDropDownPlanPersonMethod(string knownCategoryValues)
        {             
                StringDictionary kv = CascadingDropDown.ParseKnownCategoryValuesString(knownCategoryValues);
                int ctluser = 0;
            int DeptCode=0;
                // Returns null when "Dept" is missing or not an integer. A valid department starts
                // the list with a prompt entry whose value is "0".
                if (!kv.ContainsKey("Dept") || ! int.TryParse(kv["Dept"], out DeptCode))
                {
                    return null;
                }
                DataAccess da = new DataAccess();
                List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
                values.Add(new CascadingDropDownNameValue("请选择人员", "0"));

                SqlDataReader sdr2;
                // Session["userid"] must be set, because ToString is called on it. Only the first
                // oaPlanView row for the user is read.
                da.GetSqlDataReader("select top 1 ctluser from oaPlanView where userid=" + Session["userid"].ToString(), out sdr2);
                if (sdr2.Read())
                {
                    // The cleaned id list plus the trailing "0" restricts the people query to
                    // controlled users inside this department.
                    string ctluser2 = ToIdList(sdr2[0].ToString());
                    sdr2.Close();
                    SqlDataReader sdr;
                    da.GetSqlDataReader("SELECT distinct u.userid,u.truename,pos.PositionOrder,u.DeptCode from oaUsers u  inner join oaptPositionUser p on p.UserID=u.UserID INNER JOIN oaptPosition as pos on p.positioncode=pos.positioncode where u.isdel=0 and  u.DeptCode =" + DeptCode + " and u.userid in (" + ctluser2 + "0) order by pos.PositionOrder,u.truename ", out sdr);
                   if (sdr.HasRows)
                   {
                       // The flag records that the controlled-user query returned rows, which
                       // suppresses the department-wide fallback below.
                       ctluser = 1;
                        while (sdr.Read())
                        {
                            // Rows are deduplicated by display name, so a second user with the
                            // same TrueName is not added, even with a different UserId.
                            if (values.Find(p => p.name == sdr["TrueName"].ToString()) == null)
                            {
                                values.Add(new CascadingDropDownNameValue(sdr["TrueName"].ToString(), sdr["UserId"].ToString()));
                            }
                        }
                        sdr.Close();
                    }
                }
            da.Close();
            // The fallback runs when oaPlanView has no row for the user or the controlled query
            // found no one. It applies only to positive department codes.
            if (ctluser==0 && DeptCode > 0)
                {
                    foreach (DataRow dr in da.GetDataSet("distinct u.TrueName,u.UserId,pos.PositionOrder", "oaUsers u inner join oaptPositionUser p  on p.UserID=u.UserID INNER JOIN oaptPosition as pos on p.positioncode=pos.positioncode ",
                       " u.IsDel=0 AND u.DeptCode=" + DeptCode + "  order by pos.PositionOrder,u.truename").Tables[0].Rows)
                    {
                        if (values.Find(p => p.name == dr["TrueName"].ToString()) == null)
                        {
                            values.Add(new CascadingDropDownNameValue(dr["TrueName"].ToString(), dr["UserId"].ToString()));
                        }
                    }
                }
                return values.ToArray();
        
            }

        
        /// <summary>
        /// Lists the companies that Users.GetMyCompy grants to the session user under the session
        /// PermitCode, after a prompt entry whose value is "0".
        /// </summary>
        [WebMethod(EnableSession = true)]
        public CascadingDropDownNameValue[] GetPermitCompany()
        {
            DataTable dt = Tools.ConvertDataReaderToDataTable(Users.GetMyCompy(Session["userid"].ToString(), "69", Session["PermitCode"].ToString()));
            List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
            values.Add(new CascadingDropDownNameValue("请选择公司", "0"));
            // A null table from the conversion leaves just the prompt entry.
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    values.Add(new CascadingDropDownNameValue(dr["CompanyName"].ToString(), dr["CompanyCode"].ToString()));
                }
            }
            return values.ToArray();
        }


        /// <summary>
        /// Builds the plan company list in three stages. First come the permitted companies, with
        /// no prompt entry. Next come the companies named in the user's ctlcpy list. Last come the
        /// companies reached through the user's ctlcpy, ctldept and ctluser lists. Only the later
        /// stages skip names that are already present.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public CascadingDropDownNameValue[] GetPermitPlanCompany()
        {
            DataAccess da = new DataAccess();
            
            DataTable dt = Tools.ConvertDataReaderToDataTable(Users.GetMyCompy(Session["userid"].ToString(), "69", Session["PermitCode"].ToString()));
            List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();            
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    values.Add(new CascadingDropDownNameValue(dr["CompanyName"].ToString(), dr["CompanyCode"].ToString()));
                }
            }
            SqlDataReader sdr;
            // First pass: reads the user's ctlcpy id list and adds those companies, in Sor order.
            da.GetSqlDataReader("select  top 1 ctlcpy  from oaPlanView where userid=" + Session["userid"].ToString(), out sdr);
            if (sdr.Read())
            {
                string CompanyCode = ToIdList(sdr[0].ToString());
                sdr.Close();
                da.GetSqlDataReader("SELECT  CompanyName,CompanyCode from oaptCompany  where CompanyCode in ("+CompanyCode+"0) ORDER BY Sor desc,CompanyName", out sdr);
                        if (sdr.HasRows)
                        {
                            while (sdr.Read())
                            {
                                if (values.Find(p => p.name == sdr["CompanyName"].ToString()) == null)
                                {
                                    values.Add(new CascadingDropDownNameValue(sdr["CompanyName"].ToString(), sdr["CompanyCode"].ToString()));
                                }
                            }
                            sdr.Close();
                        }
            }
            sdr.Close();            
            da.Close();
            // Second pass: oaPlanView is read again for all three control lists, so a company can
            // also be reached through a controlled department or user.
            da.GetSqlDataReader("select top 1 ctluser,ctldept,ctlcpy from oaPlanView where userid=" + Session["userid"].ToString(), out sdr);
            if (sdr.Read())
            {
                string ctluser = ToIdList(sdr[0].ToString());
                string ctldept = ToIdList(sdr[1].ToString());
                string ctlcpy = ToIdList(sdr[2].ToString());
                sdr.Close();
                // The conditions are combined with OR: a company matches if it is listed in
                // ctlcpy, or if it contains a listed department, or if it has a listed user who is
                // not deleted. The isdel test applies only to the user branch.
                da.GetSqlDataReader("SELECT distinct c.CompanyName,c.CompanyCode,c.Sor from oaUsers u  inner join oaptPositionUser p on p.UserID=u.UserID inner join oaptDepartment d on u.DeptCode=d.DepartmentCode inner join oaptCompany c on d.CompanyCode=c.CompanyCode   where  c.CompanyCode in (" + ctlcpy + "0) or u.DeptCode in(" + ctldept + "0) or( u.isdel=0  and  u.userid in (" + ctluser + "0) ) ORDER BY c.Sor desc,CompanyName ", out sdr);
                if (sdr.HasRows)
                {
                    while (sdr.Read())
                    {
                        // Deduplication is by CompanyName, so a company added by an earlier stage
                        // keeps its first position.
                        if (values.Find(p => p.name == sdr["CompanyName"].ToString()) == null)
                        {
                            values.Add(new CascadingDropDownNameValue(sdr["CompanyName"].ToString(), sdr["CompanyCode"].ToString()));
                        }
                    }
                    sdr.Close();
                }
                sdr.Dispose();
            }
            da.Close();            
            return values.ToArray();
        }
      

        /// <summary>
        /// Lists the departments that Users.GetMyDept grants to the session user within the company
        /// chosen in the parent drop-down, after a prompt entry whose value is "0". The parsing of
        /// the parent value follows GetDropDownDeptMethod.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public CascadingDropDownNameValue[] GetPermitDept(string knownCategoryValues, string category)
        {
            DataTable dtBook = new DataTable();
            StringDictionary kv = CascadingDropDown.ParseKnownCategoryValuesString(knownCategoryValues);
            int CompanyCode;
            string[] temp = { "0" };
            if (kv.Count == 0)
            {
                return null;
            }
            kv.Values.CopyTo(temp, 0);
            int.TryParse(temp[0], out CompanyCode);
            dtBook = Tools.ConvertDataReaderToDataTable(Users.GetMyDept(Session["userid"].ToString(), "68", CompanyCode.ToString(), Session["PermitCode"].ToString()));
            List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
            values.Add(new CascadingDropDownNameValue("请选择部门", "0"));
            if (dtBook != null)
            {
                foreach (DataRow dr in dtBook.Rows)
                {
                    values.Add(new CascadingDropDownNameValue(dr["DepartmentName"].ToString(), dr["DepartmentCode"].ToString()));
                }
            }
            return values.ToArray();

        }

        /// <summary>
        /// Lists the permitted departments of the chosen company, without a prompt entry. It then
        /// adds the departments reached through the user's oaPlanView control lists. If none are
        /// reached that way, it adds every department of the company.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public CascadingDropDownNameValue[] GetPermitPlanDept(string knownCategoryValues, string category)
        {
            DataTable dtBook = new DataTable();
            DataAccess da = new DataAccess();
            StringDictionary kv = CascadingDropDown.ParseKnownCategoryValuesString(knownCategoryValues);
            int CompanyCode;
            string[] temp = { "0" };
            if (kv.Count == 0)
            {
                return null;
            }
            kv.Values.CopyTo(temp, 0);
            int.TryParse(temp[0], out CompanyCode);
            dtBook = Tools.ConvertDataReaderToDataTable(Users.GetMyDept(Session["userid"].ToString(), "68", CompanyCode.ToString(), Session["PermitCode"].ToString()));
            List<CascadingDropDownNameValue> values = new List<CascadingDropDownNameValue>();
            if (dtBook != null)
            {
                foreach (DataRow dr in dtBook.Rows)
                {
                    values.Add(new CascadingDropDownNameValue(dr["DepartmentName"].ToString(), dr["DepartmentCode"].ToString()));
                }
            }
            SqlDataReader sdr;
            // When oaPlanView has no row for the user, only the permitted departments are
            // returned.
            da.GetSqlDataReader("select top 1 ctluser,ctldept from oaPlanView where userid=" + Session["userid"].ToString(), out sdr);
            if (sdr.Read())
            {
                string ctluser = ToIdList(sdr[0].ToString());
                string ctldept = ToIdList(sdr[1].ToString());
                sdr.Close();
                // The department's company must be the chosen code or 0. The department must also
                // be in ctldept or contain a listed user who is not deleted. Ordering follows
                // position and name, so departments appear in the order of their first matching
                // user.
                da.GetSqlDataReader("SELECT distinct u.userid,u.truename,pos.PositionOrder,d.DepartmentName,d.DepartmentCode from oaUsers u  inner join oaptPositionUser p on p.UserID=u.UserID inner join oaptDepartment d on u.DeptCode=d.DepartmentCode inner join oaptCompany c on d.CompanyCode=c.CompanyCode INNER JOIN oaptPosition as pos on p.positioncode=pos.positioncode where d.CompanyCode in(" + CompanyCode + ",0) and(u.DeptCode in (" + ctldept + "0) or(u.isdel=0 and  u.userid in (" + ctluser + "0) )) order by pos.PositionOrder,u.truename ", out sdr);
                if (sdr.HasRows)
                {
                    while (sdr.Read())
                    {
                        // Department names already in the list are skipped, so permitted entries
                        // keep their place.
                        if (values.Find(p => p.name == sdr["DepartmentName"].ToString()) == null)
                        {
                            values.Add(new CascadingDropDownNameValue(sdr["DepartmentName"].ToString(), sdr["DepartmentCode"].ToString()));
                        }
                    }
                    sdr.Close();
                }
                else
                {
                    // The fallback runs only when an oaPlanView row exists but the control query
                    // returned no rows. It appends all departments of the company in Sor order,
                    // again skipping names already present.
                    sdr.Close();
                    dtBook = da.GetDataSet("DepartmentName,DepartmentCode", "oaptDepartment", " CompanyCode=" + CompanyCode + "ORDER BY Sor desc,DepartmentName").Tables[0];
                    foreach (DataRow dr in dtBook.Rows)
                    {
                        if (values.Find(p => p.name == dr["DepartmentName"].ToString()) == null)
                        {
                            values.Add(new CascadingDropDownNameValue(dr["DepartmentName"].ToString(), dr["DepartmentCode"].ToString()));
                        }
                    }
                    da.Close();
                }
            }
            da.Close();
            return values.ToArray();

        }
    }
}
