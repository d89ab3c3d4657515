using System.Web;

namespace ZenviVia.Web.mydisk
{
    /// <summary>
    /// WebDAV VERB 处理接口。
    /// </summary>
    public interface IVerbHandler
    {
        /// <summary>
        /// 用于处理 VERB 请求。
        /// </summary>
        /// <param name="context">当前上下文。</param>
        void Process(HttpContext context);
    }
}
