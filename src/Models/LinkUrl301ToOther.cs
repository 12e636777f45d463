using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 301链接到其他页面
    /// </summary>
    [Serializable]
    public class LinkUrl301ToOther : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
            // Is301 defaults to true. AddTime defaults from DateTime.Now directly, where the other
            // models use TimeHelper.Now.
            get; set;
        }
        /// <summary>
        /// 旧链接 不含域名和协议
        /// </summary>
        public string OldUrl { get; set; } = string.Empty;
        /// <summary>
        /// 是否301 原先返回HTTP失败代码 前端比如302
        /// </summary>
        public bool Is301 { get; set; } = true;
        /// <summary>
        /// 新链接 可直接填域名
        /// </summary>
        public string NewUrl { get; set; } = string.Empty;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 添加Ip设备
        /// </summary>
        public string AddIP { get; set; } = string.Empty;
    }
}
