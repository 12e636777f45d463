/*
 * Drives the listing of each enabled storage monitor's remote files through that monitor's upload
 * helper. A monitor that is not running is switched into the running state once its NextTime has
 * passed, and listing begins on a later run. A running monitor gets one GetFileList call per run
 * with its ID, Prefix, Marker and Limit. The returned pair reflects only the last monitor that set
 * it.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public class OssStorage_JobTask : IMySubmitJob
    {
        public KeyValuePair<bool, string> Execute(string json = null)
        {
            var lastResult = new KeyValuePair<bool, string>(true, "无可执行任务");
            try
            {
                var monitorList = BLL.OssStorageMonitorManager.GetAllListCache();
                if (monitorList != null && monitorList.Count > 0)
                {
                    foreach (var pType in monitorList)
                    {
                        // Disabled monitors are skipped without changing the result.
                        if (pType.Status == false)
                        {
                            continue;
                        }
                        if (pType.RunStatus == false)
                        {
                            // The status message describes this Update call as clearing the last
                            // record and entering the running state. Because of the continue, no
                            // files are listed in the same run.
                            if (pType.NextTime <= DateTime.Now)
                            {
                                //进入执行中
                                BLL.OssStorageMonitorManager.Update(pType.ID, true, DateTime.Now, "");
                                lastResult = new KeyValuePair<bool, string>(true, "已清理上次记录并进入执行状态");
                            }
                            else
                            {
                                lastResult = new KeyValuePair<bool, string>(true, "未到执行时间");
                            }

                            continue;
                        }
                        var uploadHelper = UploadHelper.GetInstance(pType.UploadMode);
                        if (uploadHelper == null)
                        {
                            lastResult = new KeyValuePair<bool, string>(false, "未找到该存储工具");
                            continue;
                        }
                        var result = uploadHelper.GetFileList(pType.ID, pType.Prefix, pType.Marker, pType.Limit);
                        // Each monitor overwrites lastResult, so an earlier failure is hidden when
                        // a later monitor succeeds.
                        lastResult = new KeyValuePair<bool, string>(result.success, result.showMessage);
                        continue;
                    }
                    return lastResult;
                }
                return new KeyValuePair<bool, string>(false, "未找到可执行任务");
            }
            catch (Exception ex)
            {
                return new KeyValuePair<bool, string>(false, ex.Message);


            }
        }
    }
}
