/*
 * Stores, links, lists and deletes file attachments kept in the oaAddons table. An Addon instance
 * is filled through its properties, and then AddNewAddon sends them all to a stored procedure and
 * returns the new key. SetAddonMainIDByAddonIDS later attaches already saved attachments to an
 * owning record by setting their MainID. Three static methods read attachment rows and turn each
 * row into an HTML download link with a folder icon, while GetAddonIconByAddonIDS builds similar
 * links straight from an id list. DeleteAddon removes both the file on disk and its row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using System.Text;
using System.Web;

namespace ZenviVia.Role
{
    /// <summary>
    /// Addon 类摘要说明
    /// </summary>
    public class Addon
    {

        #region 公共成员
        /// <summary>
        /// Holds the message of the last exception caught by AddNewAddon. It is not cleared on
        /// success, so read it only after a false return.
        /// </summary>
        public string ErrorMessage;

        #endregion

        #region 成员变量
        /// <summary>
        /// Backing fields for the properties below. AddNewAddon sends each of them as one stored
        /// procedure parameter, so they must be set before that call.
        /// </summary>
        private int userid;
        private int filesize;
        private int isphoto;
        private int issave;
        private int documentid;
        private int photowidth;
        private int photoheight;
        private int viewnum;
        private int isdel;
        private int mainid;

        private string filename;
        private string filepath;
        private string fileext;
        private string filereadme;
        /// <summary>
        /// Kept as text but sent as a SmallDateTime parameter, so it has to be a string that SQL
        /// Server can convert to a date.
        /// </summary>
        private string addtime;
        private string fileremark;
        private string photofile;
        private string phototitle;
        private string originfilename;
        private int addonType;
        #endregion

        #region 成员属性
        public int Userid
        {
            get { return userid; }
            set { userid = value; }
        }
        public int AddonType
        {
            get { return addonType; }
            set { addonType = value; }
        }
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }
        public string FilePath
        {
            get { return filepath; }
            set { filepath = value; }
        }
        public string FileExt
        {
            get { return fileext; }
            set { fileext = value; }
        }
        public int FileSize
        {
            get { return filesize; }
            set { filesize = value; }
        }
        public string FileReadme
        {
            get { return filereadme; }
            set { filereadme = value; }
        }
        public int IsPhoto
        {
            get { return isphoto; }
            set { isphoto = value; }
        }
        public string AddTime
        {
            get { return addtime; }
            set { addtime = value; }
        }
        public string FileRemark
        {
            get { return fileremark; }
            set { fileremark = value; }
        }
        public int IsSave
        {
            get { return issave; }
            set { issave = value; }
        }
        public string PhotoFile
        {
            get { return photofile; }
            set { photofile = value; }
        }
        public int DocumentID
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public int PhotoWidth
        {
            get { return photowidth; }
            set { photowidth = value; }
        }
        public int PhotoHeight
        {
            get { return photoheight; }
            set { photoheight = value; }
        }
        public int ViewNum
        {
            get { return viewnum; }
            set { viewnum = value; }
        }
        public int IsDel
        {
            get { return isdel; }
            set { isdel = value; }
        }
        public string PhotoTitle
        {
            get { return phototitle; }
            set { phototitle = value; }
        }
        public string OriginFileName
        {
            get { return originfilename; }
            set { originfilename = value; }
        }
        public int MainID
        {
            get { return mainid; }
            set { mainid = value; }
        }
        #endregion

        /// <summary>
        /// Shared data access helper used by SetAddonMainIDByAddonIDS; DelAddon creates its own
        /// instance instead.
        /// </summary>
        DataAccess access = new DataAccess();

        #region 构造函数
        public Addon()
        {

        }
        #endregion

        #region  增删查改操作
        public bool AddNewAddon(out int id)
        {
            id = 0;
            SqlConnection conn = new SqlConnection(SystemConfig.ConnectionString);
            try
            {
                SqlCommand cmd = new SqlCommand("AddNewAddon", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@userid", SqlDbType.Int);
                cmd.Parameters.Add("@filename", SqlDbType.NVarChar, 255);
                cmd.Parameters.Add("@filepath", SqlDbType.NVarChar, 255);
                cmd.Parameters.Add("@fileext", SqlDbType.NVarChar, 255);
                cmd.Parameters.Add("@filesize", SqlDbType.Int);
                cmd.Parameters.Add("@filereadme", SqlDbType.NVarChar, 255);
                cmd.Parameters.Add("@isphoto", SqlDbType.Int);
                cmd.Parameters.Add("@addtime", SqlDbType.SmallDateTime);
                cmd.Parameters.Add("@fileremark", SqlDbType.NText);
                cmd.Parameters.Add("@issave", SqlDbType.Int);
                cmd.Parameters.Add("@photofile", SqlDbType.NVarChar, 255);
                cmd.Parameters.Add("@documentid", SqlDbType.Int);
                cmd.Parameters.Add("@photowidth", SqlDbType.Int);
                cmd.Parameters.Add("@photoheight", SqlDbType.Int);
                cmd.Parameters.Add("@viewnum", SqlDbType.Int);
                cmd.Parameters.Add("@isdel", SqlDbType.Int);
                cmd.Parameters.Add("@phototitle", SqlDbType.NVarChar, 255);
                cmd.Parameters.Add("@originfilename", SqlDbType.NVarChar, 255);
                cmd.Parameters.Add("@addonType", SqlDbType.Int);
                cmd.Parameters.Add("@mainid", SqlDbType.Int);
                cmd.Parameters.Add("@PKID", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.Parameters["@userid"].Value = this.userid;
                // The stored name is the base name joined with the extension, e.g. "report" and
                // ".doc" give "report.doc". DelAddon builds its path from spath + FilePath +
                // FileName without adding FileExt again.
                cmd.Parameters["@filename"].Value = this.filename + this.fileext;
                cmd.Parameters["@filepath"].Value = this.filepath;
                cmd.Parameters["@fileext"].Value = this.fileext;
                cmd.Parameters["@filesize"].Value = this.filesize;
                cmd.Parameters["@filereadme"].Value = this.filereadme;
                cmd.Parameters["@isphoto"].Value = this.isphoto;
                cmd.Parameters["@addtime"].Value = this.addtime;
                cmd.Parameters["@fileremark"].Value = this.fileremark;
                cmd.Parameters["@issave"].Value = this.issave;
                cmd.Parameters["@photofile"].Value = this.photofile;
                cmd.Parameters["@documentid"].Value = this.documentid;
                cmd.Parameters["@photowidth"].Value = this.photowidth;
                cmd.Parameters["@photoheight"].Value = this.photoheight;
                cmd.Parameters["@viewnum"].Value = this.viewnum;
                cmd.Parameters["@isdel"].Value = this.isdel;
                cmd.Parameters["@phototitle"].Value = this.phototitle;
                cmd.Parameters["@originfilename"].Value = this.originfilename;
                cmd.Parameters["@addonType"].Value = this.addonType;
                cmd.Parameters["@mainid"].Value = this.mainid;
                conn.Open();
                cmd.ExecuteNonQuery();
                // The output parameter is only filled once ExecuteNonQuery has completed, so it
                // must be read after that call.
                id = Convert.ToInt32(cmd.Parameters["@PKID"].Value);

                return true;
            }
            catch (Exception err)
            {
                ErrorMessage = err.Message;
                return false;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// 通过附件ID,批量更新附件的主ID
        /// </summary>
        /// <param name="AddIDS"> 附件ID,多附件</param>
        /// <param name="mainid">欲更新附件主体ID</param>
        /// <returns></returns>
        public bool SetAddonMainIDByAddonIDS(string AddIDS, int mainid)
        {
            // Rebuilds the id list from integer tokens only, e.g. "3, x,5" becomes "3,5", so the
            // IN clause holds nothing but numbers joined by commas.
            StringBuilder idList = new StringBuilder();
            if (AddIDS != null)
            {
                foreach (string s in AddIDS.Split(','))
                {
                    int n;
                    if (int.TryParse(s.Trim(), out n))
                    {
                        if (idList.Length > 0)
                            idList.Append(",");
                        idList.Append(n);
                    }
                }
            }
            // A null input, or one with no numeric token, gives false without touching the
            // database.
            if (idList.Length == 0)
                return false;
            // The second argument carries the new MainID followed by the WHERE clause; the method
            // returns whatever UpdateRow reports.
            return access.UpdateRow("oaAddons", "MainID =" + mainid + " WHERE AddonID IN(" + idList.ToString() + ")");
        }

        public bool UpdateAddon()
        {
            return false;
        }

        //根据类型和附件所属ID取得附件文件的图标
        public static string GetAddonDownloadIcon(int id, int type)
        {

            SqlDataReader dr = null;
            string str = "";
            // Selects the attachments whose MainID and Type both match. Column 4 (AddonID) goes
            // into the link and column 3 (OriginFileName) into the tooltip. With no rows the
            // result is an empty string, and any exception returns the fixed error text instead of
            // HTML.
            string sql = "SELECT FileName,FilePath,FileExt,OriginFileName,AddonID FROM oaAddons WHERE MainID=" + id + " AND Type=" + type;
            try
            {
                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sql);
                while (dr.Read())
                {
                    // Each row adds one icon link followed by a non-breaking space. For example,
                    // rows with ids 7 and 9 and type 1 give links to DownFile.aspx?id=7&type=1 and
                    // DownFile.aspx?id=9&type=1.
                    str = str + "<a href='../DownFile.aspx?id=" + Convert.ToString(dr.GetValue(4)) + "&type=" + type + "'><img alt='点此下载附件：" + EncodeAttribute(Convert.ToString(dr.GetValue(3))) + "' src='../Images/folder.gif' border='0' /></a>&nbsp;";
                }
                return str;

            }
            catch (Exception)
            {
                return "附件查询出错";
            }
            finally
            {
                // The reader is disposed even after the return inside the try block.
                if (dr != null)
                    dr.Dispose();
            }

        }
        public static string GetAddonIconByDocumentID(int id)
        {
            SqlDataReader dr = null;
            // Starts as null rather than empty so that a result with no rows can be detected below
            // and replaced by a single &nbsp;.
            string str = null;
            SqlParameter[] paras = new SqlParameter[] {
                new SqlParameter("@MainID",SqlDbType.Int)                
            };
            paras[0].Value = id;
            try
            {
                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.StoredProcedure, "GetAddonIconByDocumentID", paras);
                while (dr.Read())
                {
                    str = str + "<a href='../DownFile.aspx?id=" + Convert.ToString(dr.GetValue(4)) + "'><img alt='点此下载附件：" + EncodeAttribute(Convert.ToString(dr.GetValue(3))) + "' src='../Images/folder.gif' border='0' /></a>&nbsp;";
                }
                if (str != null)
                {
                    return str;
                }
                else
                {
                    return "&nbsp;";
                }

            }
            catch (Exception)
            {
                return "附件查询出错";
            }
            finally
            {
                if (dr != null)
                    dr.Dispose();
            }

        }
        /// <summary>
        /// 根据附件IDS输出附件下载图标
        /// </summary>
        /// <param name="IDS">附件ID字符串</param>
        public static string GetAddonIconByAddonIDS(int nid, string IDS, int type)
        {
            // An empty string or "0" means there are no attachments and gives a lone &nbsp;.
            // Otherwise no database read happens: each comma-separated token becomes one link to
            // DownFiles.aspx carrying nid and type, e.g. "4,9" gives two links.
            if (IDS != "" && IDS != "0")
            {
                StringBuilder sb = new StringBuilder();
                string[] arrID = IDS.Split(',');
                for (int i = 0; i < arrID.Length; i++)
                {
                    sb.Append("&nbsp;<a href='../DownFiles.aspx?id=" + arrID[i] + "&nid=" + nid + "&type=" + type + "'><img alt='点击直接下载该附件' src='../Images/folder.gif' border='0' /></a>&nbsp;");
                }
                return sb.ToString();
            }
            else
            {
                return "&nbsp;";
            }
        }
        /// <summary>
        /// When more is 1, each array element may itself hold comma-separated ids, e.g. {"3,4","7"}
        /// deletes 3, 4 and 7; otherwise each element is one id. Empty entries are skipped. A
        /// non-numeric entry makes Convert.ToInt32 throw, so earlier deletions stay done and later
        /// ones are not attempted.
        /// </summary>
        public void DeleteAddon(string[] ids, int more, string spath)
        {
            if (more == 1)
            {
                foreach (string s in ids)
                {
                    foreach (string ss in s.Split(','))
                    {
                        if (ss != "")
                        {
                            DelAddon(Convert.ToInt32(ss), spath);
                        }
                    }

                }

            }
            else
            {
                foreach (string s in ids)
                {
                    if (s != "")
                    {
                        DelAddon(Convert.ToInt32(s), spath);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the row first, and if there is none nothing is deleted. The file path is spath
        /// + FilePath + FileName. A failed file delete is swallowed, so the row is still removed.
        /// </summary>
        private void DelAddon(int id, string spath)
        {
            DataAccess da = new DataAccess();
            SqlDataReader dr = da.GetSqlDataReader("select FilePath, FileName ,FileExt,OriginFileName from oaAddons  where AddonID= " + id);
            if (dr.Read())
            {
                try
                {
                    System.IO.File.Delete(spath + dr[0].ToString() + dr[1].ToString());
                }
                catch (Exception) { }
                da.ExecuteNonQuery("delete from oaaddons where addonid=" + id);
            }
            dr.Close();
            da.Close();
        }


        /// <summary>
        /// HTML-encodes the text and also turns single quotes into &amp;#39;, because the alt
        /// attributes built here are delimited by single quotes. A null value becomes an empty
        /// string.
        /// </summary>
        private static string EncodeAttribute(string value)
        {
            return HttpUtility.HtmlEncode(value ?? string.Empty).Replace("'", "&#39;");
        }

        /// <summary>
        /// Lists all attachments of a MainID regardless of type, with every link fixed to type=2.
        /// The result always begins with &amp;nbsp;, so it is never empty. This method has no catch
        /// block, so database errors reach the caller after the reader is disposed.
        /// </summary>
        public static string GetAddonIconByMainID(int id)
        {
            string sql = "SELECT FileName,FilePath,FileExt,OriginFileName,AddonID FROM oaAddons WHERE MainID=" + id;
            string str = "&nbsp;";
            SqlDataReader dr = null;
            try
            {
                dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sql);
                while (dr.Read())
                {
                    str = str + "<a href='../DownFile.aspx?type=2&id=" + Convert.ToString(dr.GetValue(4)) + "'><img alt='点此下载附件：" + EncodeAttribute(Convert.ToString(dr.GetValue(3))) + "' src='../Images/folder.gif' border='0' /></a>&nbsp;";
                }
                return str;
            }
            finally
            {
                if (dr != null)
                    dr.Dispose();
            }
        }
        #endregion
    }
}
