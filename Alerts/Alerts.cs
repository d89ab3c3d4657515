/*
 * Saves, loads and searches SMS alert records. An instance holds one alert's values in public
 * fields. AddNewAlert sends those fields to a stored procedure. GetPureAlert reads one alert by id
 * into a pureAlert. GetAlertsBySearch returns filtered rows from oaAlerts. On an exception, each
 * method stores the message in ErrorMessage and returns false or null, so callers check the return
 * value before reading ErrorMessage.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ZenviVia.Model;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Alerts
{
    public class Alerts
    {
        /// <summary>
        /// Used by AddNewAlert and GetAlertsBySearch; GetPureAlert opens its own SqlConnection
        /// instead.
        /// </summary>
        private DataAccess access = new DataAccess();
        public string AlertTitle;
        public string AlertContent;
        public int AlertType;
        public int AlertInterval;
        public int LoopNumber;
        public int AlertEnLoop;
        public string AlertTime;
        /// <summary>
        /// Only ever assigned on failure and never cleared, so after a successful call it may still
        /// hold an earlier message.
        /// </summary>
        public string ErrorMessage;
        public Alerts()
        {
        }
        /// <summary>
        /// 增加短信预警
        /// </summary>
        public bool AddNewAlert()
        {
            SqlDataReader read = null;
            // The seven parameters follow the same order as the columns GetPureAlert reads back at
            // positions 1 to 7.
            SqlParameter[] Param ={
								   access.MakeInParam("@a_title",SqlDbType.NVarChar ,50,AlertTitle),
								   access.MakeInParam("@a_time",SqlDbType.SmallDateTime,4,AlertTime),
								   access.MakeInParam("@a_content",SqlDbType.NVarChar ,255,AlertContent),
								   access.MakeInParam("@a_type",SqlDbType.Int,4,AlertType),
								   access.MakeInParam("@a_interval",SqlDbType.Int,4,AlertInterval),
								   access.MakeInParam("@loop_number",SqlDbType.Int,4,LoopNumber),
								   access.MakeInParam("@a_enloop",SqlDbType.Int,4,AlertEnLoop)
								   };
            try
            {
                // True is returned whenever RunProc does not throw, whatever the procedure
                // actually changed.
                access.RunProc("AddNewAlert", Param, out read);

            }
            catch (System.Exception e)
            {
                this.ErrorMessage = e.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获得一条预警
        /// </summary>
        public pureAlert GetPureAlert(int aid)
        {
            try
            {
                using (SqlConnection myConnection = new SqlConnection(SystemConfig.ConnectionString))
                {
                    SqlCommand myCommand = new SqlCommand("GetAlertByAlertID", myConnection);
                    myCommand.CommandType = CommandType.StoredProcedure;
                    myCommand.Parameters.Add(new SqlParameter("@AlertID", SqlDbType.Int, 4)).Value = aid;

                    DataSet ds = new DataSet();
                    new SqlDataAdapter(myCommand).Fill(ds);
                    if (ds != null)
                    {
                        // If no alert has this id, Rows[0] throws and the catch returns null with
                        // ErrorMessage set.
                        DataRow row = ds.Tables[0].Rows[0];
                        pureAlert purealert = new pureAlert();
                        purealert.Alerttitle = row[1].ToString();
                        purealert.Alerttime = row[2].ToString();
                        purealert.Alertcontent = row[3].ToString();
                        // A NULL column becomes an empty string, so Convert.ToInt32 throws
                        // FormatException and the method returns null.
                        purealert.Alerttype = Convert.ToInt32(row[4].ToString());
                        purealert.Alertinterval = Convert.ToInt32(row[5].ToString());
                        purealert.Loopnumber = Convert.ToInt32(row[6].ToString());
                        purealert.AlertenLoop = Convert.ToInt32(row[7].ToString());
                        return purealert;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (System.Exception e)
            {
                this.ErrorMessage = e.Message;
                return null;
            }
        }

        /// <summary>
        /// 搜索预警
        /// </summary>
        public DataSet GetAlertsBySearch(string alert_title, int alert_type)
        {
            StringBuilder sql = new StringBuilder("SELECT * FROM oaAlerts WHERE 1=1");
            // An empty title skips the filter. A null title is not "", so it adds LIKE '' and
            // matches only empty titles.
            if (alert_title != "")
            {
                // Quotes are doubled, so Tom's becomes 'Tom''s'. No wildcards are added, so only a
                // pattern the caller passes in widens the match.
                sql.Append(" AND AlertTitle LIKE '" + (alert_title ?? "").Replace("'", "''") + "'");
            }
            // A type of 0 means any type.
            if (alert_type != 0)
            {
                sql.Append(" AND AlertType=" + alert_type);
            }
            sql.Append(" ORDER BY AlertTime DESC");
            //搜索
            try
            {
                return access.getDataSet(sql.ToString(), "oaAlerts");
            }
            catch (System.Exception e)
            {
                this.ErrorMessage = e.Message;
                return null;
            }
        }
    }
}
