/*
 * Mirrors cloud-stored files that are flagged for download into local folders under the web root,
 * one batch per run. Each run takes pending OssStorage rows and resolves each row's local path
 * from the owning monitor's prefix and download directory. It then fetches the file from the
 * monitor's root URL, or reads it locally, stamps it with the row's AddTime and records Success or
 * Failed on the row. All rows are then saved with one UpdateList call. A static lock lets only one
 * run proceed at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace Lanravia
{
    /// <summary>
    /// 库存下载
    /// </summary>
    [Serializable]
    public class OssStorageDownloadModel
    {
        /// <summary>
        /// 数量，默认为10；最多1000
        /// </summary>
        public int Count { get; set; } = 0;
    }
    /// <summary>
    /// 库存下载
    /// </summary>
    public class OssStorageDownload_JobTask : IMySubmitJob
    {
        /// <summary>
        /// json may carry an OssStorageDownloadModel whose Count picks the batch size.
        /// </summary>
        public KeyValuePair<bool, string> Execute(string json = null)
        {
            //直接排除并发
            if (System.Threading.Monitor.TryEnter(lockerDownloading))
            {
                var result = new KeyValuePair<bool, string>(true, "无可执行任务");
                try
                {
                    var model = string.IsNullOrWhiteSpace(json) ? null : JsonHelper.StringToJson<OssStorageDownloadModel>(json);
                    // A missing or blank json, and any Count outside 1..1000 including the default
                    // 0, fall back to 10. For example, Count 500 fetches 500 rows, while Count
                    // 5000 fetches 10.
                    var topCount = 10;
                    if (model != null && model.Count > 0 && model.Count <= 1000)
                    {
                        topCount = model.Count;
                    }
                    // Every fetched row ends the loop as Success or Failed unless the loop throws.
                    // Once saved, a row no longer matches this None filter, so later runs move on
                    // to other rows.
                    var list = BLL.OssStorageManager.GetAllList(topCount, m => m.IsDownload == true && m.HasDownloadStatus == Enum.HasDownloadStatus.None, m => m.ID);
                    if (list != null && list.Count > 0)
                    {
                        var monitorList = BLL.OssStorageMonitorManager.GetAllListCache() ?? new List<Models.OssStorageMonitor>();
                        // Maps each monitor ID to its upload helper's root URL, or to an empty
                        // string when GetInstance finds no helper for the mode.
                        var hostList = monitorList.ToDictionary(x => x.ID, x => UploadHelper.GetInstance(x.UploadMode)?.GetRootUrl() ?? "");
                        foreach (var item in list)
                        {
                            var path = FileHelper.WwwrootMapPath("~" + item.DownloadPath);
                            var clearPrefix = "";//去掉前缀替换为下载目录
                            var downloadDir = "";
                            // Without a matching monitor, the prefix and the directory stay empty.
                            var monitor = monitorList.FirstOrDefault(x => x.ID == item.OssStorageMonitorId);
                            if (monitor != null)
                            {
                                clearPrefix = monitor.Prefix;
                                downloadDir = BLL.OssStorageMonitorManager.GetDownloadDir(monitor.DownloadDir);
                            }
                            // A row whose directory fails this check is marked Failed and skipped,
                            // but it is still saved by the batch update below.
                            if (downloadDir.Length < 3 && downloadDir.StartsWith("/") == false && downloadDir.EndsWith("/") == false)
                            {
                                item.HasDownloadStatus = Enum.HasDownloadStatus.Failed;
                                item.DownloadMsg = "云存储任务下载目录非法";
                                continue;
                            }
                            // Recomputes the expected path from prefix, directory and key. If the
                            // stored path differs, the row is corrected, saved with the new path,
                            // and the local target follows it.
                            if (item.DownloadPath != BLL.OssStorageManager.GetDownloadPath(clearPrefix, downloadDir, item.Key))
                            {
                                item.DownloadPath = BLL.OssStorageManager.GetDownloadPath(clearPrefix, downloadDir, item.Key);
                                path = FileHelper.WwwrootMapPath("~" + item.DownloadPath);
                            }
                            // Keys ending in '/' denote folders, so only the directory is created
                            // and nothing is downloaded.
                            if (item.DownloadPath.EndsWith("/"))
                            {
                                FileHelper.CreateFolder(path);
                                item.HasDownloadStatus = Enum.HasDownloadStatus.Success;
                                item.DownloadMsg = "";
                                continue;
                            }
                            // Rows whose monitor has no entry here fall through to the Failed
                            // status at the end of the loop.
                            if (hostList.ContainsKey(item.OssStorageMonitorId))
                            {
                                // The URL is the root URL followed by the key. For example, root
                                // "/upload/" and key "a/b.png" give "/upload/a/b.png", which the
                                // branch below maps to a physical path.
                                var fileUrl = $"{hostList.GetStringValue(item.OssStorageMonitorId)}{item.Key}";
                                if (fileUrl.StartsWith("//"))
                                {
                                    // A protocol-relative root has no scheme, so http: is prefixed
                                    // before downloading.
                                    fileUrl = "http:" + fileUrl;
                                }
                                // 根地址为站内路径(本地上传的"/")时文件就在本站目录下，按物理路径读取
                                else if (fileUrl.StartsWith("/"))
                                {
                                    fileUrl = FileHelper.WwwrootMapPath("~" + fileUrl);
                                }
                                try
                                {
                                    // A file counts as already downloaded only when its creation
                                    // time, last-write time and size all match the row. The times
                                    // can match because they are set to AddTime after each
                                    // successful write below.
                                    var fileInfo = new FileInfo(path);
                                    //如果创建时间相同，就视为无须重复下载
                                    if (fileInfo.Exists && fileInfo.CreationTime == item.AddTime && fileInfo.LastWriteTime == item.AddTime && fileInfo.Length == item.FileSize)
                                    {
                                        item.HasDownloadStatus = Enum.HasDownloadStatus.Success;
                                        item.DownloadMsg = "已下载过，无需重复下载";
                                        continue;
                                    }
                                    //创建目录
                                    FileHelper.CreateFolder(path.GetDirectoryName());
                                    using (WebClient mywebclient = new WebClient())
                                    {
                                        // The whole file is read into memory before it is written.
                                        var myByte = mywebclient.DownloadData(fileUrl);
                                        //创建文件
                                        using (FileStream fs = new FileStream(path, FileMode.Create))
                                        {
                                            fs.Write(myByte, 0, myByte.Length);
                                            fs.Flush();
                                            fs.Close();
                                            fs.Dispose();
                                            // Success is set once the bytes are written. If
                                            // setting the file times then throws, the catch below
                                            // overwrites it with Failed.
                                            item.HasDownloadStatus = Enum.HasDownloadStatus.Success;
                                            item.DownloadMsg = "";
                                        }
                                        //设置与上传者同一个修改时间
                                        File.SetCreationTime(path, item.AddTime);
                                        File.SetLastWriteTime(path, item.AddTime);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    item.HasDownloadStatus = Enum.HasDownloadStatus.Failed;
                                    item.DownloadMsg = (ex.Message ?? "").GetLength2(2000);//过长导致更新失败，就无法再下载了
                                }
                                // Every outcome in this branch leaves the row with a final status
                                // before moving on.
                                continue;
                            }
                            item.HasDownloadStatus = Enum.HasDownloadStatus.Failed;
                            item.DownloadMsg = "未找到云存储任务";
                        }
                        //开始更新
                        if (DAL.OssStorageServices.UpdateList(list))
                        {
                            // The count is the batch size and includes rows that ended as Failed.
                            result = new KeyValuePair<bool, string>(true, $"成功下载{list.Count}个文件");
                        }
                        else
                        {
                            result = new KeyValuePair<bool, string>(false, $"更新下载{list.Count}个文件失败");
                        }
                    }
                    else
                    {
                        result = new KeyValuePair<bool, string>(true, $"未找到需要下载的文件");
                    }
                    return result;
                }
                catch (Exception ex)
                {
                    return new KeyValuePair<bool, string>(false, ex.Message);
                }
                finally
                {
                    // The lock is released only here, inside the TryEnter branch, so a call that
                    // did not get the lock never calls Exit.
                    System.Threading.Monitor.Exit(lockerDownloading);
                }
            }

            // A call that overlaps a running one returns true at once, without waiting and without
            // doing any work.
            return new KeyValuePair<bool, string>(true, "当前正在执行任务中");
        }
        /// <summary>
        /// Static, so one lock is shared by every instance of the job.
        /// </summary>
        private static readonly object lockerDownloading = new object();
    }
}
