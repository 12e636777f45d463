/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * JobOperateLogLogType.JobOperateLogList, labelled task execution log.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 任务执行日志
    /// </summary>
    [Serializable]
    public class JobOperateLogLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { JobOperateLogLogType.JobOperateLogList.ToString(), "任务执行日志" },
            };
        }
    }

}
