namespace ZenviVia.Web.mydisk
{
    /// <summary>
    /// WebDAV 文档处理程序接口。
    /// </summary>
    public interface IWebdavDocumentHandler
    {
        /// <summary>
        /// 获取文档。
        /// </summary>
        /// <param name="id">文档 ID。</param>
        /// <returns>文档。</returns>
        Document GetDocument(string id);
        /// <summary>
        /// 修改文档内容。
        /// </summary>
        /// <param name="docId">文档 ID。</param>
        /// <param name="data">新的文档内容。</param>
        void ModifyDocContent(int docId, byte[] data);
    }
}
