using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 热门搜索表
    /// </summary>
    [Serializable]
    public class SearchKeys : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
            get; set;
        }
        /// <summary>
        /// 网站ID
        /// </summary>
        public long WebInfoId
        {
            // Keywords are kept per website.
            get; set;
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 搜索次数
        /// </summary>
        public long Count
        {
            // Starts at 0. It is a long, so large search totals do not overflow int.
            get; set;
        }
        /// <summary>
        /// 启用禁用
        /// </summary>
        public bool Status
        {
            // A new keyword starts enabled and not pinned.
            get; set;
        } = true;
        /// <summary>
        /// 置顶
        /// </summary>
        public bool IsTop
        {
            get; set;
        }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 添加用户Ip
        /// </summary>
        public string AddIp
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 排序时间
        /// </summary>
        public DateTime SortTime
        {
            // Kept apart from AddTime, so reordering a keyword does not alter its creation time.
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime LastTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 最后修改者Ip
        /// </summary>
        public string LastIp
        {
            get; set;
        } = string.Empty;
    }
}
