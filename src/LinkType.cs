using Lanravia.Models;

namespace Lanravia
{
    /// <summary>
    /// 系统链接类型
    /// </summary>
    public enum LinkType
    {
        /// <summary>
        /// 管理主页(框架页)
        /// </summary>
        main,
    }

    /// <summary>
    /// 页面模型的系统链接扩展
    /// </summary>
    public static class LinkTypeExtensions
    {
        /// <summary>
        /// 获取系统链接地址，默认为管理主页
        /// </summary>
        public static string GetSysUrl(this ManagerDefaultController.PublicModel model, LinkType linkType = LinkType.main)
        {
            return model.GetSysUrl(linkType.ToString());
        }
    }
}
