using System;

namespace Lanravia
{
    /// <summary>
    /// URL提交配置
    /// </summary>
    [Serializable]
    public class UrlSubmitConfig : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID{ get; set; }

        /// <summary>
        /// 账号配置模式：动态的IP调用统一的Token，自定义Token输入框
        /// </summary>
        public string ConfigMode { get; set; } = string.Empty;
        /// <summary>
        /// 统一Token
        /// </summary>
        public string Token{ get; set; } = string.Empty;

        /// <summary>
        /// 网站域名
        /// </summary>
        public string SiteDomain { get; set; } = string.Empty;

        /// <summary>
        /// 添加状态
        /// </summary>
        public bool Status { get; set; } = true;

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = Lanravia.TimeHelper.Now;

    

        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIp { get; set; } = string.Empty;


        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime LastTime { get; set; } = Lanravia.TimeHelper.Now;

        /// <summary>
        /// 更新IP
        /// </summary>
        public string LastIp { get; set; } = string.Empty;

    }
}
