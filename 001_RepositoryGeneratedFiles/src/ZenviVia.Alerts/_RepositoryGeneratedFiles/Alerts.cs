using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Text;
using ZenviVia.Model;
using ZenviVia.Data;

namespace ZenviVia.Alerts
{
    public class Alerts
    {
        private DataAccess access = new DataAccess();
        private pureAlert purealert;
        public string AlertTitle;
        public string AlertContent;
        public int AlertType;
        public int AlertInterval;
        public int LoopNumber;
        public int AlertEnLoop;
        public string AlertTime;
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
            this.purealert = new pureAlert();
            SqlParameter[] Param = new SqlParameter[1];
            Param[0] = new SqlParameter("AlertID", SqlDbType.Int);
            Param[0].Value = aid;
            //读出用
            try
            {
                using (SqlConnection myConnection = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings[0].ToString()))
                {
                    SqlCommand myCommand = new SqlCommand("GetAlertByAlertID", myConnection);
                    myCommand.CommandType = CommandType.StoredProcedure;
                    myCommand.Parameters.Add(new SqlParameter("@AlertID", SqlDbType.Int, 4));

                    SqlDataAdapter da = new SqlDataAdapter();
                    da.SelectCommand = myCommand;
                    da.SelectCommand.Parameters["@AlertID"].Value = aid;

                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    if (ds != null)
                    {
                        purealert.Alerttitle = ds.Tables[0].Rows[0][1].ToString();
                        purealert.Alerttime = ds.Tables[0].Rows[0][2].ToString();
                        purealert.Alertcontent = ds.Tables[0].Rows[0][3].ToString();
                        purealert.Alerttype = Convert.ToInt32(ds.Tables[0].Rows[0][4].ToString());
                        purealert.Alertinterval = Convert.ToInt32(ds.Tables[0].Rows[0][5].ToString());
                        purealert.Loopnumber = Convert.ToInt32(ds.Tables[0].Rows[0][6].ToString());
                        purealert.AlertenLoop = Convert.ToInt32(ds.Tables[0].Rows[0][7].ToString());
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
            StringBuilder seaString = new StringBuilder("SELECT * FROM oaAlerts WHERE 1=1");

            string s1 = " AND AlertTitle LIKE '" + (alert_title ?? "").Replace("'", "''") + "'";
            string s2 = " AND AlertType=" + alert_type;

            if (alert_title != "")
            {
                seaString.Append(s1);
            }
            if (alert_type != 0)
            {
                seaString.Append(s2);
            }
            seaString.Append(" ORDER BY AlertTime DESC");
            //搜索
            try
            {
                DataSet relations = access.getDataSet(seaString.ToString(), "oaAlerts");

                return relations;
            }
            catch (System.Exception e)
            {
                this.ErrorMessage = e.Message;
                return null;
            }
        }
    }
}
