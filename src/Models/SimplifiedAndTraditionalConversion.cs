using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 简繁体替换
    /// </summary>
    [Serializable]
    public class SimplifiedAndTraditionalConversion : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
            // TranslateLanguage is the Language enum, defaulting to Language.En. LangPackCollect
            // and LangCommand store languages as long instead. Every field has a default, so none
            // is null on a new instance.
            get; set;
        }
        /// <summary>
        /// 需要替换的值
        /// </summary>
        public string DefaultValue { get; set; } = string.Empty;
        /// <summary>
        /// 需要替换的语种
        /// </summary>
        public Language TranslateLanguage { get; set; } = Language.En;
        /// <summary>
        /// 替换之后的值
        /// </summary>
        public string TranslateValue { get; set; } = string.Empty;
        /// <summary>
        /// 排序时间
        /// </summary>
        public DateTime SortTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIP { get; set; } = string.Empty;
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime LastTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 最后修改IP
        /// </summary>
        public string LastIP { get; set; } = string.Empty;
    }
}
