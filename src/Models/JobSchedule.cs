using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 表-作业计划
    /// </summary>
    [Serializable]
    public class JobSchedule : IModels
    {
        private long _ID;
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
        /// 作业名称
        /// </summary>
        public string JobName
        {
            // JobName, JobGroup, Cron and the other strings have no default and are null on a new
            // instance.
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
        /// 作业状态
        /// </summary>
        public JobStatus JobStatus
        {
            get; set;
        }
        /// <summary>
        /// cron表达式
        /// </summary>
        public string Cron
        {
            get; set;
        }
        /// <summary>
        /// 作业类型
        /// </summary>
        public JobType JobType
        {
            get; set;
        }
        /// <summary>
        /// Class全路径
        /// </summary>
        public string ClassNameOrUrl
        {
            get; set;
        }
        /// <summary>
        /// 请求方式
        /// </summary>
        public JobHttpType JobHttpType
        {
            get; set;
        }
        /// <summary>
        /// 参数
        /// </summary>
        public string ParamData
        {
            get; set;
        }
        /// <summary>
        /// 说明备注
        /// </summary>
        public string Remark
        {
            get; set;
        }
        /// <summary>
        /// 执行次数
        /// </summary>
        public int RunTimes
        {
            // A plain int. Nothing in this class increments it.
            get; set;
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BeginTime
        {
            // Defaults to construction time. addTime and lastTime have no initialiser and start at
            // DateTime.MinValue.
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// Nullable, so a schedule can be stored with no end time.
        /// </summary>
        public Nullable<DateTime> EndTime
        {
            get; set;
        }
        /// <summary>
        /// 触发器类型
        /// </summary>
        public TriggerType TriggerType
        {
            get; set;
        }
        /// <summary>
        /// 时间间隔秒
        /// </summary>
        public int IntervalSecond
        {
            // Seconds, so 300 means five minutes.
            get; set;
        }
        /// <summary>
        /// 是否记录日志
        /// </summary>
        public bool IsRecordLog
        {
            // Logging is on by default.
            get; set;
        } = true;

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime addTime
        {
            get; set;
        }
        /// <summary>
        /// 添加者Ip
        /// </summary>
        public string addIp
        {
            get; set;
        }
        /// <summary>
        ///最后修改时间
        /// </summary>
        public DateTime lastTime
        {
            get; set;
        }
        /// <summary>
        /// 最后修改者IP
        /// </summary>
        public string lastIp
        {
            get; set;
        }
    }
}
