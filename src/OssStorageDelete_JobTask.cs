/*
 * Deletes stored files whose hash or MIME type is on the ban lists and emails the deleted keys.
 * Only ban entries whose dictionary value is true are used. The returned pair is true when nothing
 * matched. It is false both when files were deleted and when an exception occurred, and the
 * message tells which.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 删除库存违规资源
    /// </summary>
    public class OssStorageDelete_JobTask : IMySubmitJob
    {
        public KeyValuePair<bool, string> Execute(string json = null)
        {
            var result = new KeyValuePair<bool, string>(true, "无可执行任务");
            try
            {
                var hashWarnList = BLL.OssBanStorageInfoManager.GetDictionary(Enum.OssBanType.Hash值)
                    .Where(x => x.Value == true).Select(x => x.Key);
                var mineWarnList = BLL.OssBanStorageInfoManager.GetDictionary(Enum.OssBanType.Mime类型)
                    .Where(x => x.Value == true).Select(x => x.Key);
                if (hashWarnList.Any() == true || mineWarnList.Any() == true)
                {
                    // Starts from an always-false predicate so that each Or adds one match
                    // condition. With both lists present, a file matches if either its hash or its
                    // MIME type is banned.
                    var j = MyExtensions.False<Models.OssStorage>();
                    if (hashWarnList.Any() == true)
                    {
                        j = j.Or(li => hashWarnList.Contains(li.Hash));
                    }
                    if (mineWarnList.Any() == true)
                    {
                        j = j.Or(li => mineWarnList.Contains(li.MimeType));
                    }
                    // Passes 10 as the count argument, the same position where the download job
                    // passes its batch size.
                    var dataList = BLL.OssStorageManager.GetAllList(10, j, li => li.ID);
                    if (dataList != null && dataList.Count > 0)
                    {
                        //开始删除
                        foreach (var item in dataList)
                        {
                            BLL.OssStorageManager.DeletebyId(item.ID);
                        }
                        // The notice lists the Key of each deleted file as a JSON array.
                        EmailHelper.Notice("删除警告", "自动删除存储空间告警文件：" + dataList.Select(m => m.Key).Lanravia_ToJsonString());
                        result = new KeyValuePair<bool, string>(false, "发现告警文件");
                    }
                }
                if (result.Key == true)
                {
                    return new KeyValuePair<bool, string>(true, "未发现告警文件");
                }
                return result;
            }
            catch (Exception ex)
            {
                return new KeyValuePair<bool, string>(false, ex.Message);


            }
        }
    }
}
