/*
 * Records one database backup run: its backup type, a maximum SQL statement length setting, title,
 * file path and size, a message, elapsed time in milliseconds, a status, and when and from which
 * IP it was made. ID, AddTime and AddIp use backing fields while the rest are auto-properties;
 * Title, FilePath and Message start empty.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 表-数据库备份记录
    /// </summary>
    [Serializable]
    public class SqlBackupLog : IModels
    {
        private long _ID;
        /// <summary>
        /// Stamped at construction, so unless the caller sets it later the log time is when the
        /// object was built; Time holds the duration separately.
        /// </summary>
        private DateTime _AddTime = TimeHelper.Now;
        private string _AddIp = string.Empty;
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
        /// 备份类型
        /// </summary>
        public SqlBackupType SqlBackupType
        {
            get; set;
        }
        /// <summary>
        /// 最大 Sql语句长度 
        /// </summary>
        public int MaxSqlLength
        {
            // Zero unless set; the class places no lower or upper bound on it.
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
        /// 文件地址
        /// </summary>
        public string FilePath
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 文件大小
        /// </summary>
        public long Size
        {
            // No unit is stated in this class; the value is zero unless set.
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
            get; set;
        }
        /// <summary>
        /// 状态
        /// </summary>
        public SqlBackupStatus Status
        {
            get; set;
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime AddTime
        {
            get
            {
                return this._AddTime;
            }
            set
            {
                this._AddTime = value;
            }
        }
        /// <summary>
        /// IP地址
        /// </summary>
        public string AddIp
        {
            get
            {
                return this._AddIp;
            }
            set
            {
                this._AddIp = value;
            }
        }
    }
}
