using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;

namespace ZenviVia.Role
{
    public class Assets
    {

        public System.Data.DataSet GetAssetInfo()
        {
            DataAccess da = new DataAccess();
            string strSql = "select * from oaAssets";
            return da.PriratiaExecuteDataSet(strSql);
        }
        public System.Data.DataSet GetAssetInfoByID(int AssetID)
        {
            DataAccess da = new DataAccess();
            string strSql = "select * from oaAssets where AssetID=" + AssetID;
            return da.PriratiaExecuteDataSet(strSql);
        }
        public int AddAssetInfo()
        {
            int result = 0;
            DataAccess da = new DataAccess(); ;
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
            finally
            {
                da = null;
            }
            return result;
        }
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
            finally
            {
                da = null;
            }
        }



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

            System.IO.StreamWriter log = null;
            if (System.IO.File.Exists(FILE_NAME))
            {
                log = System.IO.File.AppendText(FILE_NAME);
                log.WriteLine(DateTime.Now.ToString() + "\t" + message);
                log.WriteLine();
                log.Close();
            }
            else
            {
                log = System.IO.File.CreateText(FILE_NAME);
                log.WriteLine(DateTime.Now.ToString() + "\t" + message);
                log.WriteLine();
                log.Close();
            }
            if (log != null)
            {
                log.Dispose();
            }

        }
    }
}
