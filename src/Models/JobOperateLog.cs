/*
 * Holds one log entry for a run of a scheduled job: the schedule it belongs to through
 * JobScheduleId, the job name and group, a free-text Content message, a JobOperateStatus and the
 * time of entry. Only ID and addTime use explicit backing fields; the rest are auto-properties.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 表-作业执行日志
    /// </summary>
    [Serializable]
    public class JobOperateLog : IModels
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
        /// 作业计划ID
        /// </summary>
        public long JobScheduleId
        {
            // A plain long with no navigation property beside it; it stays zero until assigned.
            get; set;
        }
        /// <summary>
        /// 作业名称
        /// </summary>
        public string JobName
        {
            get; set;
        }
        /// <summary>
        /// 任务组
        /// </summary>
        public string JobGroup
        {
            get; set;
        }
        /// <summary>
        /// 执行信息
        /// </summary>
        public string Content
        {
            get; set;
        }
        /// <summary>
        /// 任务状态
        /// </summary>
        public JobOperateStatus Status
        {
            get; set;
        }
        /// <summary>
        /// Set from TimeHelper.Now when the object is created, so a log saved right after being
        /// built carries its creation time without the caller setting addTime; JobName, JobGroup
        /// and Content, by contrast, start null.
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        /// <summary>
        /// 添加时间
        /// </summary>	
        public DateTime addTime
        {
            get
            {
                return this._addTime;
            }
            set
            {
                this._addTime = value;
            }
        }
    }
}
