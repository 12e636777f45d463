/*
 * Passes a cutoff time to the job log manager's delete call. The cutoff is three days before now
 * by default, or now plus a minute count read from the JSON argument.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public class ClearJobLogTask : IMySubmitJob
    {
        public class ExecuteData
        {
            public int exeTime { get; set; }
        }
        public KeyValuePair<bool, string> Execute(string json = null)
        {
            var exeTime = TimeHelper.Now.AddDays(-3);
            if (!String.IsNullOrWhiteSpace(json))
            {
                //截止时间，单位分钟
                try
                {
                    var resultData = JsonHelper.StringToJson<ExecuteData>(json);
                    // The minutes are added as given, so an exeTime of -60 puts the cutoff one
                    // hour before now. A parse error keeps the three-day default.
                    exeTime = TimeHelper.Now.AddMinutes(resultData.exeTime);
                }
                catch
                {
                    exeTime = TimeHelper.Now.AddDays(-3);
                }
            }
            var res = BLL.JobOperateLogManager.DeleteListByOverTime(exeTime);
            return new KeyValuePair<bool, string>(res.success, res.showMessage);
        }
    }
}
