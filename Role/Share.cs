/*
 * Returns a user's received documents, or null after storing the error text in ErrorMessage.
 */
using System;
using System.Data;

namespace ZenviVia.Role
{
    public class Share
    {
        ZenviVia.Data.DataAccess access = new Data.DataAccess();
        public string ErrorMessage;
        public Share()
        {
        }
        /// <summary>
        /// 获得交换文档
        /// </summary>
        /// <param name="uid">用户ID</param>
        /// <returns>数据集</returns>
        public DataSet GetReceiveDoc(string uid)
        {
            try
            {
                // Single quotes are doubled, and a null uid becomes an empty string.
                string safeUid = (uid ?? "").Replace("'", "''");
                // ToIDS is treated as a comma-separated ID list, and the four tests match uid in
                // the middle, at the start, at the end, or alone. For example "3,17,25" matches
                // uid 17. The literal '所有人' ("everyone") also matches. Unknown content types get a
                // null type and the image icon, and the newest DocumentId comes first.
                return access.getDataSet("SELECT a.DocumentId,a.Name,a.FileSize,a.CreateTime,a.ModifyTime,a.Hash,(select TrueName from oaUsers as sub where sub.userid=a.CreatorId) as Author " +
                    " ,ContentType=case ContentType " +
                    " when 'application/msword' then 'doc' " +
                    " when 'application/vnd.ms-excel' then 'xls'" +
                    " when 'application/vnd.ms-powerpoint' then 'ppt'" +
                    " end," +
                    "Ico =case ContentType " +
                    " when 'application/msword' then 'icon_word.gif' " +
                    " when 'application/vnd.ms-excel' then 'icon_excel.gif'" +
                    " when 'application/vnd.ms-powerpoint' then 'icon_ppt.gif' else 'icon_image.gif' end " +
                    " FROM Document a WHERE a.ToIDS LIKE '%," + safeUid + ",%' OR a.ToIDS LIKE '" + safeUid + ",%' "
                    + " OR a.ToIDS LIKE '%," + safeUid + "' OR a.ToIDS ='" + safeUid + "' OR " +
                    "     a.ToIDS = '所有人' " +
                    " ORDER BY a.DocumentId DESC", "Document");
            }
            catch (Exception Ex)
            {
                ErrorMessage = Ex.Message;
                return null;
            }
        }
    }
}
