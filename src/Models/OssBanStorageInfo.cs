using System;

namespace Lanravia.Models
{
    /// <summary>
    /// Oss 用户禁用操作表
    /// </summary>
    [Serializable]
    public class OssBanStorageInfo : IModels
    {

        /// <summary>
        /// Id
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// 哈希码
        /// </summary>
        public string Hash { get; set; } = string.Empty;
        /// <summary>
        /// 禁用类型
        /// </summary>
        /// <remarks>
        /// 递增禁用/彻底禁用/禁止修改
        /// </remarks>
        public Lanravia.Enum.OssBanType BanType { get; set; }
        /// <summary>
        /// 是否自动删除
        /// </summary>
        public bool IsAutoDelete { get; set; }


        /// <summary>
        /// 添加时间
        /// </summary>
        /// <remarks>
        /// 仅展示时使用
        /// </remarks>
        public DateTime AddTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 添加ip
        /// </summary>
        /// <remarks>
        /// 仅展示时使用
        /// </remarks>
        public string AddIP { get; set; } = string.Empty;
        /// <summary>
        /// 上次操作时间
        /// </summary>
        /// <remarks>
        /// 仅展示时使用
        /// </remarks>
        public DateTime LastTime { get; set; }  = TimeHelper.Now;
        /// <summary>
        /// 上次操作ip
        /// </summary>
        /// <remarks>
        /// 仅展示时使用
        /// </remarks>
        public string LastIP { get; set; } = string.Empty;
    }
}
