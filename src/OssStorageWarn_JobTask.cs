/*
 * Scans each storage monitor for files that break its rules and emails an alert for the first
 * monitor with hits. A file is flagged when it belongs to the monitor and either its hash or MIME
 * type is on a ban list or its size is outside the monitor's MinSize/MaxSize. Unlike the delete
 * job, this job uses every ban key whatever its dictionary value, and it deletes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 库存告警
    /// </summary>
    public class OssStorageWarn_JobTask : IMySubmitJob
    {
        public KeyValuePair<bool, string> Execute(string json = null)
        {
            var result = new KeyValuePair<bool, string>(true, "无可执行任务");
            try
            {
                var hashWarnList = BLL.OssBanStorageInfoManager.GetDictionary(Enum.OssBanType.Hash值);
                var mineWarnList = BLL.OssBanStorageInfoManager.GetDictionary(Enum.OssBanType.Mime类型);
                var monitorList = BLL.OssStorageMonitorManager.GetAllListCache();
                if (monitorList != null && monitorList.Count > 0)
                {
                    foreach (var pType in monitorList)
                    {
                        // Monitors with no ban lists and no size limits have nothing to test, so
                        // they are skipped.
                        if (hashWarnList.Count == 0 && mineWarnList.Count == 0 && pType.MinSize <= 0 && pType.MaxSize <= 0)
                        {
                            continue;
                        }
                        // The final filter is (monitor ID matches) AND (any condition collected in
                        // j). It is built from an always-true start for the AND part and an
                        // always-false start for the OR part.
                        var i = MyExtensions.True<Models.OssStorage>();
                        i = i.And(li => li.OssStorageMonitorId == pType.ID);
                        var j = MyExtensions.False<Models.OssStorage>();
                        if (hashWarnList.Count > 0)
                        {
                            j = j.Or(li => hashWarnList.Keys.Contains(li.Hash));
                        }
                        if (mineWarnList.Count > 0)
                        {
                            j = j.Or(li => mineWarnList.Keys.Contains(li.MimeType));
                        }
                        // Size limits apply only when positive. For example, MaxSize 1048576 flags
                        // a 2,000,000-byte file, while MaxSize 0 turns the upper check off.
                        if (pType.MaxSize > 0)
                        {
                            j = j.Or(li => li.FileSize > pType.MaxSize);
                        }
                        if (pType.MinSize > 0)
                        {
                            j = j.Or(li => li.FileSize < pType.MinSize);
                        }

                        i = i.And(j);

                        var dataList = BLL.OssStorageManager.GetAllList(10, i, li => li.ID);
                        if (dataList != null && dataList.Count > 0)
                        {
                            EmailHelper.Notice("警告", "存储空间出现了告警文件：" + dataList.Select(m => m.Key).Lanravia_ToJsonString());
                            result = new KeyValuePair<bool, string>(false, "发现告警文件");
                            // Stops at the first monitor with hits, so the monitors after it are
                            // not checked in this run and the result is false.
                            break;
                        }

                    }
                    if (result.Key == true)
                    {
                        return new KeyValuePair<bool, string>(true, "未发现告警文件");
                    }
                    return result;
                }
                // A missing or empty monitor list is reported as a failure.
                return new KeyValuePair<bool, string>(false, "未找到存储空间");
            }
            catch (Exception ex)
            {
                return new KeyValuePair<bool, string>(false, ex.Message);


            }
        }
    }
}
