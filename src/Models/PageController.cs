using System.Web.Mvc;
using System.Web.SessionState;

namespace Lanravia.Models
{
    /// <summary>
    /// 页面控制器
    /// </summary>
    public class PageController : Controller, IRequiresSessionState
    {
        /// <summary>
        /// 调试输出
        /// </summary>
        /// <param name="log">日志内容</param>
        public void DeBug(string log)
        {
            // Thin wrapper so that controllers can log through LogHelper.DeBug.
            LogHelper.DeBug(log);
        }
    }
}
