/*
 * Its buttons export or copy database data. Button1 joins one text column into a GB2312 file,
 * Button3 writes stored binary attachments to date-based folders under Upload, and Button4 builds
 * oaDocumentStep rows for documents sent to everyone in a department. Button4 reads documents on
 * one connection and calls MakeResult for each row; MakeResult opens its own connection to load
 * that department's users.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using ZenviVia.Data;

namespace ZenviVia.Web
{
    public partial class Transformer : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Any earlier file at the path is replaced, so the output holds only this content; Button1
        /// supplies a physical path from Server.MapPath.
        /// </summary>
        public void WriteFile(string Content, string FileSavePath)
        {
            //检查目标文件是否存在，如果存在则删除。

            if (File.Exists(FileSavePath))
            {

                File.Delete(FileSavePath);

            }
            //创建文件。
            FileStream MyFs = File.Create(FileSavePath);
            //准备要写入的新内容。

            byte[] MyByte = System.Text.Encoding.GetEncoding("gb2312").GetBytes(Content); //注意编码，用正确的编码方法获取字符串的字节流。

            //开始写入。
            MyFs.Write(MyByte, 0, MyByte.Length);
            //关闭所有资源。
            MyFs.Close();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            DataAccess da = new DataAccess();
            SqlDataReader dr = da.GetSqlDataReader("select filevalue from 结果3");
            StringBuilder content = new StringBuilder();
            while (dr.Read())
            {
                // Values are joined with no separator, so row boundaries are not kept in the
                // output.
                content.Append(Convert.ToString(dr.GetValue(0)));
            }
            WriteFile(content.ToString(), Server.MapPath("~/Upload/结果3.txt"));
            dr.Close();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            DateTime dt;
            string connStr = Role.SystemConfig.ConnectionString;
            SqlConnection conn = new SqlConnection(connStr);
            // Only rows with a file name and an input date after the fixed cutoff are exported.
            string GetDataAttachSql = "select id,filename,filevalue,inputdate from 结果 where filename<>'' and inputdate>'2008-03-01'";
            SqlCommand comm1 = new SqlCommand(GetDataAttachSql, conn);
            conn.Open();
            SqlDataReader sdr = comm1.ExecuteReader();
            while (sdr.Read())
            {
                dt=(DateTime)sdr["inputdate"];
                // Folder parts are not zero-padded: a row entered on day 5 of month 3 goes under
                // Upload/<year>/3/5/.
                string folder = Server.MapPath("~/Upload/"+dt.Year+"/"+dt.Month+"/"+dt.Day+"/");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                byte[] file = (byte[])sdr["filevalue"];
                // The row id prefix keeps equal file names apart within one folder, and
                // FileMode.Create overwrites a file that already has the same name.
                FileStream fs = new FileStream(folder + sdr["id"] + "_" + sdr["filename"], FileMode.Create, FileAccess.Write);
                fs.Write(file, 0, file.Length);
                fs.Flush();
                fs.Close();
            }
            sdr.Close();
            conn.Close();
            Response.Write("<script type='text/javascript'>alert('success1')</script>");
        }

        protected void Button4_Click(object sender, EventArgs e)
        {
            string connStr = Role.SystemConfig.ConnectionString;
            SqlConnection conn = new SqlConnection(connStr);
            string GetDataAttachSql = "SELECT DocumentID,FromID,ToIDS,SendTime,ToDeptID FROM oaDocuments WHERE ToIDS='所有人' AND ToDeptID IS NOT NULL";
            SqlCommand comm1 = new SqlCommand(GetDataAttachSql, conn);
            conn.Open();
            // The reader stays open while MakeResult runs for each row, which is why MakeResult
            // opens a connection of its own.
            SqlDataReader sdr = comm1.ExecuteReader();
           
            while (sdr.Read())
            {
                // These casts need non-null values; the query already excludes rows whose ToDeptID
                // is null.
                MakeResult((int)sdr["DocumentID"], (int)sdr["FromID"], (string)sdr["ToIDS"], (DateTime)sdr["SendTime"], (int)sdr["ToDeptID"]);

            }
            sdr.Close();
            comm1.Dispose();
            conn.Close();
            Response.Write("<script type='text/javascript'>alert('success')</script>");
        }

        //产生包含发件人的相应数据至公文流程中
        protected void MakeResult(int docid,int fromid,string toids,DateTime sdate,int deptid)
        {
            string connStr = Role.SystemConfig.ConnectionString;
            // Maps each user id in the department to its AddTime as a string; Add throws if the
            // same user id appears twice.
            Hashtable ht = new Hashtable();
            string sqlstr = "select userid,AddTime from oaUsers where deptcode =" + deptid;
            SqlConnection conn = new SqlConnection(connStr);
            SqlCommand Sqlcmm = new SqlCommand(sqlstr, conn);
             conn.Open();
            SqlDataReader sdr = Sqlcmm.ExecuteReader();
            while (sdr.Read())
            {
                ht.Add((int)sdr["userid"], ((DateTime)sdr["AddTime"]).ToString());
            }
            sdr.Close();
            Sqlcmm.Dispose();
            conn.Close();
            
            //发件人数据
             SqlHelper.ExecuteNonQuery(conn, System.Data.CommandType.Text, "insert   into   oaDocumentStep   (DocumentID,UserID,BeginTime,EndTime,IsActive,IsKill,StepType,SenderID,DeptID) values (" + docid + "," + fromid + ",'" + sdate + "','" + sdate + "',0,1,1," + fromid + "," + deptid + ")");
            // The sender's step type 1 row is inserted above, and each qualifying department user
            // then gets a step type 0 row. DateTime values go into the SQL text in their default
            // string form, so that text follows the server culture.
            foreach (DictionaryEntry DE in ht)
            {

                //如果日期小于 做为接收者的数据
                if (Convert.ToString(DE.Key).Trim() != "" && Convert.ToDateTime(DE.Value) <= sdate && fromid != Convert.ToInt32(DE.Key))
                {
                    // Only users added on or before the send time, other than the sender, become
                    // recipients; a user added a day after sending gets no row. Hashtable order is
                    // not fixed, so these rows are inserted in no set order.
                    SqlHelper.ExecuteNonQuery(conn, System.Data.CommandType.Text, "insert   into   oaDocumentStep   (DocumentID,UserID,BeginTime,EndTime,IsActive,IsKill,StepType,SenderID,DeptID) values (" + docid + "," + Convert.ToString(DE.Key) + ",'" + sdate + "','" + sdate + "',0,1,0," + fromid + "," + deptid + ")");
                }
            }
           
        }
   
    }
}
