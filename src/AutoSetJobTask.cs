/*
 * Stops started jobs that have run their allowed number of times, and reports how many status
 * updates were saved and how many failed.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public class AutoSetJobTask : IMySubmitJob
    {
        public KeyValuePair<bool, string> Execute(string json = null)
        {
            int success = 0, fail = 0;
            // A RunTimes of zero or less keeps a job out of this check, so such a job is never
            // stopped here.
            var list = BLL.JobScheduleManager.GetAllList(0, m => m.JobStatus == Enum.JobStatus.Start && m.BeginTime < TimeHelper.Now && m.RunTimes > 0);
            if (list != null)
            {
                foreach (var item in list)
                {
                    // Only log entries added at or after BeginTime are counted. With RunTimes 3,
                    // three such entries stop the job and two leave it running.
                    if (BLL.JobOperateLogManager.GetCount(o => o.JobScheduleId == item.ID && o.addTime >= item.BeginTime) >= (item.RunTimes))
                    {
                        item.JobStatus = Enum.JobStatus.Stop;
                        if (BLL.JobScheduleManager.Update(item).success)
                        {
                            success++;
                        }
                        else
                        {
                            fail++;
                        }
                    }
                }
            }
            // Any failed save makes the result false. When no jobs match, the result is true with
            // a count of 0.
            if (fail > 0)
            {
                return new KeyValuePair<bool, string>(false, "成功更新" + success.ToString() + "任务的状态,更新失败" + fail.ToString() + "个任务的状态！");
            }
            else
            {
                return new KeyValuePair<bool, string>(true, "成功更新" + success.ToString() + "任务的状态！");
            }
        }
    }
}
