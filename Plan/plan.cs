/*
 * Reads and writes work plans kept in the oaPlan table through ADO.NET. The plan class carries one
 * plan's values in public fields, and AddNewPlan sends them to a stored procedure. Its other
 * methods return a count, a purePlan or a DataSet; when they catch an exception they store the
 * message in ErrorMessage and return -1, false or null instead. MakePlanSQLQuery builds a SELECT
 * text from whichever of its filter fields are set. GetDataSetForManage loads the rows for the
 * plan id held in its field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Model;
using ZenviVia.Role;

namespace ZenviVia.Plan
{
	/// <summary>
	/// plan 的摘要说明。
	/// </summary>
	public class plan
	{     
       //-------- Begin 数据定义区 --------//
    public string ErrorMessage;                        // 错误信息
    /// <summary>
    /// The caller fills these fields before calling AddNewPlan, which copies each one into the
    /// stored-procedure parameter of the same name. Dates and the creation time are kept as
    /// strings. ErrorMessage, above, is set by each plan method that catches an exception.
    /// </summary>
    public string plan_name;                           // 计划名称
    public string plan_content;                        // 计划内容
	public string plan_begindate;                      // 开始时间
	public string plan_enddate;                        // 结束时间
	public int plan_typeid;                           // 计划类型
	public int plan_areaid;                           // 计划地点
    public string plan_participator;                   // 计划参与人.
	public int plan_managerid;                        // 负责人ID
    public string plan_managername;                    // 负责人姓名
	public int plan_createrid;                        // 创建人ID
    public string plan_creatername;                    // 创建人姓名
	public string plan_createtime;                     // 创建时间
	public int plan_attachmentid;                     // 附件ID
    public string plan_attachmentname;                 // 附件名称
    public string plan_remarks;                        // 备注
    public int plan_completepercent;                     // 完成百分比
    public int plan_status;                            // 状态
       //-------- End 数据定义区 --------//

    // 类的构造器
    public plan()
    {
       
    }
	public bool AddNewPlan()
	{

        SqlDataReader dr = null;
		DataAccess da = new DataAccess();

		// There are seventeen parameters, one per data field, in the order filled below. The array
		// size must grow with any new field.
		SqlParameter[] sprm = new SqlParameter[17];

		sprm[0] = da.MakeInParam("@p_name",SqlDbType.NVarChar,50,this.plan_name);
		sprm[1] = da.MakeInParam("@p_content",SqlDbType.NVarChar,50,this.plan_content);
		sprm[2] = da.MakeInParam("@p_begindate",SqlDbType.SmallDateTime,4,this.plan_begindate);
		sprm[3] = da.MakeInParam("@p_enddate",SqlDbType.SmallDateTime,4,this.plan_enddate);
		sprm[4] = da.MakeInParam("@p_typeid",SqlDbType.Int,4,this.plan_typeid);
		sprm[5] = da.MakeInParam("@p_areaid",SqlDbType.Int,4,this.plan_areaid);
        sprm[6] = da.MakeInParam("@p_participator", SqlDbType.NVarChar, 50, this.plan_participator);
		sprm[7] = da.MakeInParam("@p_managerid",SqlDbType.Int,4,this.plan_managerid);
		sprm[8] = da.MakeInParam("@p_managername",SqlDbType.NVarChar,50,this.plan_managername);
		sprm[9] = da.MakeInParam("@p_createrid",SqlDbType.Int,4,this.plan_createrid);
		sprm[10] = da.MakeInParam("@p_creatername",SqlDbType.NVarChar,50,this.plan_creatername);
		sprm[11] = da.MakeInParam("@p_createtime",SqlDbType.SmallDateTime,50,this.plan_createtime);
		sprm[12] = da.MakeInParam("@p_attachmentid",SqlDbType.Int,4,this.plan_attachmentid);
		sprm[13] = da.MakeInParam("@p_attachmentname",SqlDbType.NVarChar,50,this.plan_attachmentname);
        sprm[14] = da.MakeInParam("@p_remarks", SqlDbType.NVarChar, 50, this.plan_remarks);
        sprm[15] = da.MakeInParam("@p_completepercent", SqlDbType.Int, 4, this.plan_completepercent);
        sprm[16] = da.MakeInParam("@p_status", SqlDbType.Int, 4, this.plan_status);

        try
        {
            // The reader handed back through dr is not read here; only the procedure's side effect
            // matters. If RunProc throws, Close and Dispose are skipped and the catch reports
            // false.
            da.RunProc("AddNewPlan", sprm, out dr);
            da.Close();
            da.Dispose();

        }
        catch (Exception e)
        {
            this.ErrorMessage = e.Message;
            return false;
        }
        return true;			
	}
       /// <summary>
       /// 获取工作计划条数
       /// </summary>
       public int GetPlanCount(string userid)
       {

           // Returns -1 both for a userid that is not an integer and for a failed query, so
           // callers can tell either case from a genuine count of zero.
           try
           {
               int managerId;
               if (!int.TryParse(userid, out managerId))
               {
                   return -1;
               }
               DataAccess da = new DataAccess();
               // The filter text is built from the parsed integer rather than the raw userid
               // string. It counts plans of that manager whose completed percent is still 0.
               DataSet dataset = da.getDataSet("PlanID",
                "oaPlan"," PlanCompletedPercent=0   and PlanManagerID="+managerId);
               return dataset.Tables[0].Rows.Count;

           }
           catch (Exception e)
           {
               this.ErrorMessage = e.Message;
               return -1;
           }
       }

       /// <summary>
       /// 该方法为计划管理提供数据服务
       /// </summary>
       /// <param name="pid">计划唯一标识符</param>
       /// <returns>返回计划数据, 未找到或出错时返回null</returns>
       public purePlan GetPurePlan(int pid)
       {
           // The object is created up front but only handed back when a row is found. A missing
           // row and an exception both yield null, and only the exception sets ErrorMessage.
           purePlan pureplan = new purePlan();
           SqlParameter[] sprm = new SqlParameter[1];
           SqlDataReader dr = null;

           //制作参数
           sprm[0] = new SqlParameter("PlanID", SqlDbType.Int);
           sprm[0].Value = pid;
           try
           {
               dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.StoredProcedure, "GetPlanByPlanID", sprm);
               if (dr.Read())
               {

                   // Columns are read by ordinal 1 to 6, so the procedure's column order must
                   // match. Ordinal 0 is not read, and remaining columns are ignored.
                   pureplan.Planname = Convert.ToString(dr.GetValue(1));            //计划名称
                   pureplan.Plancontent = Convert.ToString(dr.GetValue(2));         //计划内容
                   pureplan.Planbegindate = Convert.ToString(dr.GetValue(3));       //计划开始时间
                   pureplan.Planenddate = Convert.ToString(dr.GetValue(4));         //计划截止时间
                   pureplan.Plantypeid = Convert.ToInt32(dr.GetValue(5));           //计划所属类别
                   pureplan.Planareaid = Convert.ToInt32(dr.GetValue(6));           //计划所属地区
                   return pureplan;
               }
               else { return null; }

           }
           catch (Exception e)
           {
               this.ErrorMessage = e.Message;
               return null;
           }
           finally
           {
               // The reader is closed in finally, so it is released on the found, not-found and
               // exception paths alike.
               if (dr != null) dr.Close();
           }
       }
                    
       /// <summary>
       /// Each filter is optional. An empty string skips a text filter and 0 skips the type. Type
       /// is inlined as an integer; the other filters are bound as parameters. The begin and end
       /// dates use strict comparisons, so a plan starting exactly on plan_begindate is excluded.
       /// </summary>
       public DataSet GetPlanBySearch(string plan_name, int plan_type, string plan_begindate, string plan_enddate, string plan_creater, string plan_author)
       {
           string strSql = "SELECT * FROM oaPlan WHERE 1=1";
           if (plan_name != "")
           {
               // The name is compared with LIKE exactly as given, so any wildcards must already be
               // in plan_name.
               strSql += " AND PlanName LIKE @PlanName";
           }
           if (plan_type != 0)
           {
               strSql += " AND PlanType=" + plan_type;
           }
           if (plan_begindate != "")
           {
               strSql += " AND PlanBeginDate>@PlanBeginDate";
           }
           if (plan_enddate != "")
           {
               strSql += " AND PlanEndDate<@PlanEndDate";
           }
           if (plan_creater != "")
           {
               strSql += " AND PlanCreaterName=@PlanCreaterName";
           }
           if (plan_author != "")
           {
               strSql += " AND PlanManagerName=@PlanManagerName";
           }

           // Newest plans come first.
           strSql += " ORDER BY PlanCreateTime DESC";
           try
           {
               using (SqlConnection conn = new SqlConnection(SystemConfig.ConnectionString))
               {
                   SqlDataAdapter dataAdapter = new SqlDataAdapter(strSql, conn);
                   // Each parameter is added under the same test that added its clause above. The
                   // two sets of tests must stay in step, or the query will reference a parameter
                   // that was never declared. A null argument passes the != "" test, so its clause
                   // is added and the ?? supplies an empty value.
                   if (plan_name != "")
                   {
                       dataAdapter.SelectCommand.Parameters.AddWithValue("@PlanName", plan_name ?? "");
                   }
                   if (plan_begindate != "")
                   {
                       dataAdapter.SelectCommand.Parameters.AddWithValue("@PlanBeginDate", plan_begindate ?? "");
                   }
                   if (plan_enddate != "")
                   {
                       dataAdapter.SelectCommand.Parameters.AddWithValue("@PlanEndDate", plan_enddate ?? "");
                   }
                   if (plan_creater != "")
                   {
                       dataAdapter.SelectCommand.Parameters.AddWithValue("@PlanCreaterName", plan_creater ?? "");
                   }
                   if (plan_author != "")
                   {
                       dataAdapter.SelectCommand.Parameters.AddWithValue("@PlanManagerName", plan_author ?? "");
                   }
                   DataSet dataset = new DataSet();
                   // Fill opens the closed connection itself and closes it afterwards; the using
                   // block disposes it.
                   dataAdapter.Fill(dataset, "oaPlan");
                   return dataset;
               }

           }
           catch (Exception e)
           {
               this.ErrorMessage = e.Message;
               return null;
           }
       }
        /// <summary>
        /// 按时间搜索相应的执行事务
        /// </summary>
        /// <param name="date">日期条件</param>
        /// <param name="createrid">创建人ID</param>
        public DataSet GetPlanByDataSearch(string date, string createrid)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(SystemConfig.ConnectionString))
                {
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(
                        "SELECT * FROM oaPlan WHERE 1=1 AND PlanCreateTime like @CreateTime"
                        + " AND PlanCreaterID=@CreaterID ORDER BY PlanID DESC", conn);
                    // The date text is wrapped in % on both sides, so any creation time whose text
                    // contains that fragment matches.
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@CreateTime", "%" + date + "%");
                    // A null createrid is sent as DBNull. An equality test against NULL is never
                    // true in SQL, so no rows come back.
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@CreaterID", (object)createrid ?? DBNull.Value);
                    DataSet dataset = new DataSet();
                    dataAdapter.Fill(dataset, "oaPlan");
                    return dataset;
                }

            }
            catch (Exception e)
            {
                this.ErrorMessage = e.Message;
                return null;

            }
        }

        /// <summary>
        /// 修改PurePlan数据.
        /// </summary>
        /// <param name="purePlan">purePlan 数据模型.</param>
        public void SetPurePlan(purePlan purePlan)
        {
            DataAccess da = new DataAccess();

            da.UpdateRow("oaPlan", "");

        }
	}

    /// <summary>
    /// 制作SQL查询语句
    /// </summary>
    public class MakePlanSQLQuery
    {
        public string sqlPart;
        //计划任务名称
        public string p_name;

        /// <summary>
        /// 计划任务内容
        /// </summary>
        public string p_content;

        /// <summary>
        /// 开始时间
        /// </summary>
        public string p_begin_date;

        /// <summary>
        /// 结束时间
        /// </summary>
        public string p_end_date;

        /// <summary>
        /// 任务类型
        /// </summary>
        public int p_type;

        /// <summary>
        /// 参与人员
        /// </summary>
        public string p_participator;

        /// <summary>
        /// 任务创建者
        /// </summary>
        public int p_creater;

        /// <summary>
        /// 备注
        /// </summary>
        public string p_remarks;

        public MakePlanSQLQuery()
        {
        }

        /// <summary>
        /// 制作SQL执行语句
        /// </summary>
        public string MakeNewPlanSQLQuery()
        {
            // Every set field appends one AND condition to sqlPart. sqlPart is never cleared, so a
            // second call on the same object repeats the conditions already added. Single quotes
            // in text values are doubled so they stay inside the literal.
            if (this.p_name != null)
            {
                this.sqlPart += " AND PlanName LIKE'%" + p_name.Replace("'", "''") + "%'";
            }
            if (this.p_content != null)
            {
                this.sqlPart += " AND PlanContent LIKE '%" + p_content.Replace("'", "''") + "%'";
            }
            // The date range is applied only when both ends are set; one date on its own is
            // ignored.
            if (this.p_begin_date != null && this.p_end_date != null)
            {
                this.sqlPart += " AND (PlanBeginDate>='" + p_begin_date.Replace("'", "''") + "' AND PlanEndDate<='" + p_end_date.Replace("'", "''") + "')";
            }
            // p_type and p_creater use 0 to mean no filter, and are inlined as integers.
            if (this.p_type != 0)
            {
                this.sqlPart += " AND Plan_TypeID =" + p_type;
            }
            if (this.p_participator != null)
            {

                // p_participator is a comma-separated list, turned into an IN list of quoted
                // Unicode literals.
                this.sqlPart += " AND PlanParticipator in (" + QuoteValueList(p_participator) + ")";
            }
            if (this.p_creater != 0)
            {
                this.sqlPart += " AND PlanCreaterID =" + p_creater;
            }
            if (this.p_remarks != null)
            {
                this.sqlPart += " AND PlanRemarks LIKE '%" + p_remarks.Replace("'", "''") + "%'";
            }
            // The leading 1=1 lets every appended condition start with AND, whichever ones are
            // present.
            return "SELECT * FROM oaPlan WHERE 1=1 " + this.sqlPart;
        }

        /// <summary>
        /// 将逗号分隔的值列表转换为SQL字符串常量列表
        /// </summary>
        private static string QuoteValueList(string list)
        {
            // Example: the input a, N'b', 'c''d' becomes N'a',N'b',N'c''d'. Values that are
            // already quoted are unwrapped and unescaped first, so quoting them again does not
            // double-escape them.
            string[] items = list.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i].Trim();
                // A value of the form N'...' needs at least three characters. Its N and both
                // quotes are stripped, and doubled quotes inside are restored to single ones.
                if (item.Length >= 3 && (item[0] == 'N' || item[0] == 'n') && item[1] == '\'' && item.EndsWith("'"))
                {
                    item = item.Substring(2, item.Length - 3).Replace("''", "'");
                }
                else if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'"))
                {
                    item = item.Substring(1, item.Length - 2).Replace("''", "'");
                }
                // Every item, bare or unwrapped, is re-escaped and wrapped as N'...' in the same
                // way, so the output form does not depend on the input form.
                items[i] = "N'" + item.Replace("'", "''") + "'";
            }
            return string.Join(",", items);
        }
    }



    public class GetDataSetForManage
    {
        /// <summary>
        /// 计划任务ID
        /// </summary>
        public int plan_id;

        public GetDataSetForManage()
        { }

        public DataSet GetDataSetByUserID()
        {
            return null;
        }

        /// <summary>
        /// Returns every column of the single plan whose PlanID equals plan_id. plan_id is an int,
        /// so only a number is placed in the text. Exceptions are not caught here and reach the
        /// caller.
        /// </summary>
        public DataSet GetDataSetByPlanID()
        {
            string sqlExec = "SELECT * FROM oaPlan WHERE PlanID=" + this.plan_id;
            using (SqlConnection conn = new SqlConnection(SystemConfig.ConnectionString))
            {
                //初始化DataSet.
                DataSet dataset = new DataSet();

                //初始化DataAdapter.
                SqlDataAdapter dataAdapter = new SqlDataAdapter(sqlExec, conn);
                // Fill opens and closes the connection; the using block disposes it once the
                // DataSet is returned.
                dataAdapter.Fill(dataset, "oaPlan");
                return dataset;
            }
        }
    }
}
