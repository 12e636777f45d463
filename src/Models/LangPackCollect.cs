using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lanravia.Models
{
    /// <summary>
    /// 语言包
    /// </summary>
    [Serializable]
    public class LangPackCollect : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
            get; set;
        }
        /// <summary>
        /// 语言包指令
        /// </summary>
        public long LangCommandId
        {
            // Links to LangCommand by ID only. There is no navigation property.
            get; set;
        }
        /// <summary>
        /// 当前默认语种 繁体简体
        /// </summary>
        public string Code { get; set; } = string.Empty;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue { get; set; } = string.Empty;
        /// <summary>
        /// 翻译值
        /// </summary>
        public string TranslateValue { get; set; } = string.Empty;
        /// <summary>
        /// 翻译当前语种 简体 en 英文
        /// </summary>
        public long TranslateLanguage
        {
            // A long, while Code beside it is text.
            get; set;
        }
        /// <summary>
        /// 默认值是否需要翻译
        /// </summary>
        public bool isNeedTranslate
        {
            // Defaults to false, as does IsHtml.
            get; set;
        }
        /// <summary>
        /// 是否需要过滤Html标签
        /// </summary>
        public bool IsHtml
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
        /// 最后修改时间
        /// </summary>
        public DateTime LastTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 所有都修改
        /// </summary>
        [NotMapped]
        public bool IsEditAll
        {
            // NotMapped, so it lives only on the instance and is never saved. It is false by
            // default.
            get; set;
        }
    }
}
