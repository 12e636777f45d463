using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 表-数据导入记录
    /// </summary>
    [Serializable]
    public class DataImportLog : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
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
        /// 模型表名称
        /// </summary>
        public string TableModel
        {
            // The table name as plain text, not checked here.
            get; set;
        } = string.Empty;
        /// <summary>
        /// 文件地址
        /// </summary>
        public string FilePath
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 当数据已存在时  true:更新, false:新增掉过当前数据
        /// </summary>
        public bool IsOnlyAdd
        {
            // Defaults to false. The property only stores the flag.
            get; set;
        }
        /// <summary>
        /// 是否保留自增ID
        /// </summary>
        public bool IsKeepIdentity
        {
            // Defaults to false, so identity values are not kept unless this is set.
            get; set;
        }
        /// <summary>
        /// 导入数量
        /// </summary>
        public long Count
        {
            get; set;
        }
        /// <summary>
        /// 消息
        /// </summary>
        public string Message
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 执行时间 毫秒单位
        /// </summary>
        public long Time
        {
            // Milliseconds, so 1500 means 1.5 seconds.
            get; set;
        }
        /// <summary>
        /// 状态
        /// </summary>
        public DataImportStatus Status
        {
            // Holds the enum's zero value until set.
            get; set;
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime AddTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// IP地址
        /// </summary>
        public string AddIp
        {
            get; set;
        } = string.Empty;
    }
}
