/*
 * Reads, adds and updates rows of the oaAssets table through a DataAccess helper. Writes go to
 * stored procedures fed from the public fields of an Assets instance, and exceptions from writes
 * are appended to a text log by Error.Log.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;

namespace ZenviVia.Role
{
    public class Assets
    {

        public DataSet GetAssetInfo()
        {
            DataAccess da = new DataAccess();
            string strSql = "select * from oaAssets";
            return da.ExecuteDataSet(strSql);
        }
        public DataSet GetAssetInfoByID(int AssetID)
        {
            DataAccess da = new DataAccess();
            string strSql = "select * from oaAssets where AssetID=" + AssetID;
            return da.ExecuteDataSet(strSql);
        }
        /// <summary>
        /// Returns the value that RunProc reports, or 0 when the procedure throws and the exception
        /// has been logged.
        /// </summary>
        public int AddAssetInfo()
        {
            int result = 0;
            DataAccess da = new DataAccess();
            SqlParameter[] parameters = {
					da.MakeInParam("@AssetName", SqlDbType.NVarChar,50, AssetName),
					da.MakeInParam("@AssetNum", SqlDbType.NVarChar,50, AssetNum),
					da.MakeInParam("@Remarks", SqlDbType.NVarChar, 255, Remarks)};
            
            try
            {
                result = da.RunProc("Assets_AddAssetInfo", parameters);

            }
            catch (Exception ex)
            {
                Error.Log(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Returns true unless RunProc throws; in that case the exception text is logged before
        /// false is returned.
        /// </summary>
        public bool UpdateAssetInfo()
        {
            DataAccess da = new DataAccess();
            SqlParameter[] parameters = {
					da.MakeInParam("@AssetID", SqlDbType.Int,4, AssetID),
					da.MakeInParam("@AssetName", SqlDbType.NVarChar,50, AssetName),
					da.MakeInParam("@AssetNum", SqlDbType.NVarChar,50, AssetNum),
					da.MakeInParam("@Remarks", SqlDbType.NVarChar, 255, Remarks)};
            try
            {
                da.RunProc("Assets_UpdateAssetInfo", parameters);
                return true;
            }
            catch (Exception ex)
            {
                Error.Log(ex.ToString());
                return false;
            }
        }



        /// <summary>
        /// Only UpdateAssetInfo sends AssetID; both write methods send the other fields.
        /// </summary>
        public int AssetID;

        public string AssetName;

        public string AssetNum;

        public string Remarks;
    }

    public class Error
    {
        private const string FILE_NAME = "D:\\OALog.txt";
        public static void Log(string message)
        {

            // AppendText creates the file if it does not exist. Each entry is a timestamp, a tab
            // and the message, followed by a blank line.
            using (System.IO.StreamWriter log = System.IO.File.AppendText(FILE_NAME))
            {
                log.WriteLine(DateTime.Now.ToString() + "\t" + message);
                log.WriteLine();
            }

        }
    }
}
