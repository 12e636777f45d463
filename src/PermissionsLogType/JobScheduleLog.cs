/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * JobScheduleLogType.JobScheduleList, labelled scheduled task management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 定时任务管理
    /// </summary>
    [Serializable]
    public class JobScheduleLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { JobScheduleLogType.JobScheduleList.ToString(), "定时任务管理" },
            };
        }
    }

}
