/*
 * Keeps one shared Quartz scheduler whose jobs and triggers live in database tables, and keeps it
 * in step with JobSchedule rows. StartSchedule adds each started row missing from the store,
 * removes stored jobs that are no longer started, and starts the scheduler. AddJob and DeleteJob
 * change single jobs as rows are edited. ScheduleJob turns a row into a job class and a cron or
 * interval trigger. Log writes the execution records that ScheduleJob counts to limit remaining
 * runs.
 */
using Lanravia.BLL;
using Lanravia.Enum;
using Lanravia.Models;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using QuartzNet.Entity;
using QuartzNetJob.ExecuteJobTask.Service;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace Lanravia
{
    /// <summary>
    /// 后台计划任务调度(Quartz 3, ADO作业存储, 与网站同库的QRTZ_表)
    /// </summary>
    public static class JobScheduleHelper
    {
        /// <summary>
        /// Shared by every method: GetScheduler creates it lazily, and StopSchedule reads it
        /// directly.
        /// </summary>
        private static IScheduler scheduler = null;
        private static readonly object syncstate = new object();

        /// <summary>
        /// 获取调度器, 已关闭时重新创建
        /// </summary>
        private static IScheduler GetScheduler()
        {
            lock (syncstate)
            {
                // A Quartz scheduler that was shut down cannot be started again, so a new one is
                // built from the same settings.
                if (scheduler == null || scheduler.IsShutdown)
                {
                    // An ADO job store with the MySQL delegate keeps jobs in the site database,
                    // using the table prefix from ScheduleEFTable.
                    var props = new NameValueCollection
                    {
                        ["quartz.scheduler.instanceName"] = "LanraviaScheduler",
                        ["quartz.jobStore.type"] = "Quartz.Impl.AdoJobStore.JobStoreTX, Quartz",
                        ["quartz.jobStore.driverDelegateType"] = "Quartz.Impl.AdoJobStore.MySQLDelegate, Quartz",
                        ["quartz.jobStore.tablePrefix"] = ScheduleEFTable.GetTablePrefix(),
                        ["quartz.jobStore.dataSource"] = "default",
                        ["quartz.dataSource.default.provider"] = "MySqlConnector",
                        ["quartz.dataSource.default.connectionString"] = DataHelper.ConnectionString,
                        ["quartz.serializer.type"] = "binary"
                    };
                    scheduler = new StdSchedulerFactory(props).GetScheduler().ConfigureAwait(false).GetAwaiter().GetResult();
                }
                return scheduler;
            }
        }

        /// <summary>
        /// 开启后台任务: 存储中加入所有启动状态的任务, 移除已不在启动状态的任务
        /// </summary>
        public static void StartSchedule()
        {
            // Runs the async work on the thread pool and blocks until it ends, so callers stay
            // synchronous.
            Task.Run(async () =>
            {
                IScheduler sched = GetScheduler();
                var keys = new HashSet<JobKey>();
                foreach (JobSchedule model in JobScheduleManager.GetAllList(0, m => m.JobStatus == JobStatus.Start) ?? new List<JobSchedule>())
                {
                    var key = new JobKey(model.JobName, model.JobGroup);
                    keys.Add(key);
                    try
                    {
                        // Jobs already stored keep their existing triggers. A failure on one row
                        // is logged and the loop goes on.
                        if (!await sched.CheckExists(key).ConfigureAwait(false))
                            await ScheduleJob(sched, model).ConfigureAwait(false);
                    }
                    catch (Exception exp)
                    {
                        Log(model.ID, model.JobName, model.JobGroup, "任务[" + model.JobName + "]加入计划失败：" + exp.Message, JobOperateStatus.Error);
                    }
                }
                // This runs only after the loop, because it needs the full set of started keys.
                foreach (JobKey key in await sched.GetJobKeys(GroupMatcher<JobKey>.AnyGroup()).ConfigureAwait(false))
                {
                    if (!keys.Contains(key))
                        await sched.DeleteJob(key).ConfigureAwait(false);
                }
                await sched.Start().ConfigureAwait(false);
            }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 停止后台任务(等待正在执行的任务完成)
        /// </summary>
        public static async Task StopSchedule()
        {
            IScheduler sched = scheduler;
            if (sched != null && !sched.IsShutdown)
                await sched.Shutdown(true).ConfigureAwait(false);
        }

        /// <summary>
        /// 添加或替换任务(停止状态的任务只移除)
        /// </summary>
        public static void AddJob(JobSchedule model)
        {
            try
            {
                Task.Run(async () =>
                {
                    IScheduler sched = GetScheduler();
                    // Deleting first means an edited row replaces its job and trigger, and a row
                    // switched to stopped simply leaves the store.
                    await sched.DeleteJob(new JobKey(model.JobName, model.JobGroup)).ConfigureAwait(false);
                    if (model.JobStatus == JobStatus.Start)
                        await ScheduleJob(sched, model).ConfigureAwait(false);
                }).GetAwaiter().GetResult();
            }
            catch (Exception exp)
            {
                Log(model.ID, model.JobName, model.JobGroup, "任务[" + model.JobName + "]加入计划失败：" + exp.Message, JobOperateStatus.Error);
            }
        }

        /// <summary>
        /// 移除任务
        /// </summary>
        public static void DeleteJob(JobSchedule model)
        {
            // Scheduler errors are not caught here.
            Task.Run(() => GetScheduler().DeleteJob(new JobKey(model.JobName, model.JobGroup))).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 按任务类型、触发器类型、开始结束时间把任务行交给Quartz
        /// </summary>
        private static async Task ScheduleJob(IScheduler sched, JobSchedule model)
        {
            // 结束时间已过的任务不再加入
            if (model.EndTime != null && model.EndTime <= TimeHelper.Now)
                return;
            // Function rows run SubmitJobTask, HttpClientUrl rows run HttpClientJobTask, and any
            // other type runs HttpWebRequestJobTask. The job and its trigger share the row's name
            // and group.
            Type jobType = model.JobType == JobType.Function ? typeof(SubmitJobTask)
                : model.JobType == JobType.HttpClientUrl ? typeof(HttpClientJobTask) : typeof(HttpWebRequestJobTask);
            IJobDetail job = JobBuilder.Create(jobType).WithIdentity(model.JobName, model.JobGroup).WithDescription(model.Remark).Build();
            TriggerBuilder trigger = TriggerBuilder.Create().WithIdentity(model.JobName, model.JobGroup).StartAt(model.BeginTime);
            if (model.EndTime != null)
                trigger = trigger.EndAt(model.EndTime.Value);
            // Cron rows use the Cron expression. Other rows fire every IntervalSecond, forever
            // when RunTimes is 0 or less.
            if (model.TriggerType == TriggerType.Cron)
                trigger = trigger.WithCronSchedule(model.Cron);
            else if (model.RunTimes > 0)
            {
                // 执行次数: 开始时间之后的任务日志数计入已执行次数(同JobScheduleManager.Update), 重启后只补剩余次数
                int left = model.RunTimes - (int)JobOperateLogManager.GetCount(o => o.JobScheduleId == model.ID && o.addTime >= model.BeginTime);
                if (left <= 0)
                    return;
                trigger = trigger.WithSimpleSchedule(x => x.WithIntervalInSeconds(model.IntervalSecond).WithRepeatCount(left - 1));
            }
            else
                trigger = trigger.WithSimpleSchedule(x => x.WithIntervalInSeconds(model.IntervalSecond).RepeatForever());
            await sched.ScheduleJob(job, trigger.Build()).ConfigureAwait(false);
        }

        /// <summary>
        /// 写任务执行日志(成功日志只在任务设为记录日志时写入)
        /// </summary>
        public static void Log(long id, string name, string group, string msg, JobOperateStatus status)
        {
            // A success entry is dropped only when its row exists and has IsRecordLog off. Errors
            // and entries without a row ID are always written.
            if (status == JobOperateStatus.Success && id > 0)
            {
                JobSchedule model = JobScheduleManager.GetModelbyId(id);
                if (model != null && !model.IsRecordLog)
                    return;
            }
            // 日志描述最多500字符
            if (msg != null && msg.Length > 500)
                msg = msg.Substring(0, 500);
            JobOperateLogManager.Insert(new JobOperateLog
            {
                JobScheduleId = id,
                JobName = name,
                JobGroup = group,
                Content = msg,
                Status = status
            });
        }
    }
}
