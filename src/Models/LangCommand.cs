using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 指令
    /// </summary>
    [Serializable]
    public class LangCommand : IModels
    {
        private long _ID;
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }
        /// <summary>
        /// 指令 @ME.Title ...
        /// </summary>
        public string Command
        {
            // Command and Title have no default and are null until set.
            get; set;
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get; set;
        }
        /// <summary>
        /// 默认语言
        /// </summary>
        public long DefaultLanguage
        {
            // Stored as a long, unlike the Language enum used by
            // SimplifiedAndTraditionalConversion.
            get; set;
        }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime addTime
        {
            // No initialiser, so this is DateTime.MinValue until set.
            get; set;
        }
    }
}
