using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 语言包
    /// </summary>
    [Serializable]
    public class LanguageInfo : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
            // Status defaults to enabled, and the name strings default to empty.
            get; set;
        }
        /// <summary>
        /// 语言标题
        /// </summary>
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// 语言文化
        /// </summary>
        public string CultureName { get; set; } = string.Empty;
        /// <summary>
        /// 百度语言文化缩写
        /// </summary>
        public string BaiduCultureName { get; set; } = string.Empty;
        /// <summary>
        /// 有道语言文化缩写
        /// </summary>
        public string YoudaoCultureName { get; set; } = string.Empty;
        /// <summary>
        /// 启用禁用
        /// </summary>
        public bool Status { get; set; } = true;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime
        {
            // No initialiser. AddTime and LastTime start at DateTime.MinValue, and AddIP and
            // LastIP start at null.
            get; set;
        }
        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIP
        {
            get; set;
        }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime LastTime
        {
            get; set;
        }
        /// <summary>
        /// 最后修改IP
        /// </summary>
        public string LastIP
        {
            get; set;
        }
    }
}
