using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// OSS空间监控
    /// </summary>
    [Serializable]
    public class OssStorageMonitor : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
            // One row per monitoring task. Nothing in this class checks the fields against each
            // other, so MinSize can exceed MaxSize.
            get; set;
        }
        /// <summary>
        /// 每次获取文件列表数量最大1000
        /// </summary>
        public int Limit
        {
            // Not clamped here, so whoever fills it must keep it at or below 1000.
            get; set;
        }
        /// <summary>
        /// 最小文件大小 KB
        /// </summary>
        public long MinSize
        {
            // Kilobytes, like MaxSize, so 1024 here means files of 1 MB and up.
            get; set;
        }
        /// <summary>
        /// 最大文件大小 KB
        /// </summary>
        public long MaxSize
        {
            get; set;
        }
        /// <summary>
        /// 每次间隔时长 分钟
        /// </summary>
        public int IntervalTime
        {
            // Minutes between runs. NextTime holds the absolute time of the next run.
            get; set;
        }
        /// <summary>
        /// 上传模式
        /// </summary>
        public string UploadMode
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 将所返回的文件名和前缀设为大于此标记的文件。
        /// </summary>
        public string Marker
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 限定返回的 Object 键必须以此前缀作为开始。如若不能限定，则为空字符串。
        /// </summary>
        public string Prefix
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 是否在符合条件下载
        /// </summary>
        public bool IsDownload
        {
            // IsDownload, RunStatus and Status all default to true, so a new task starts enabled,
            // marked as running and set to download.
            get; set;
        } = true;
        /// <summary>
        /// 下载文件夹位置
        /// </summary>
        public string DownloadDir
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 是否正在执行监控值
        /// </summary>
        public bool RunStatus
        {
            get; set;
        } = true;
        /// <summary>
        /// 是否开启
        /// </summary>
        public bool Status
        {
            get; set;
        } = true;
        /// <summary>
        /// 下次执行时间
        /// </summary>
        public DateTime NextTime
        {
            // Set to construction time, so a new task is already due unless this is moved forward.
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 添加Ip
        /// </summary>
        public string AddIp
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime LastTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 最后修改Ip
        /// </summary>
        public string LastIp
        {
            get; set;
        } = string.Empty;
    }
}
