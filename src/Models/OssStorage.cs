using System;

namespace Lanravia.Models
{
    /// <summary>
    /// Oss 存储表
    /// </summary>
    [Serializable]
    public class OssStorage : IModels
    {

        /// <summary>
        /// Id
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// 键
        /// </summary>
        public string Key { get; set; } = string.Empty;

        /// <summary>
        /// 哈希码
        /// </summary>
        public string Hash { get; set; } = string.Empty;
        /// <summary>
        /// 行为Id
        /// </summary>
        public long OssStorageMonitorId { get; set; }
        /// <summary>
        /// Mime类型
        /// </summary>
        public string MimeType { get; set; } = string.Empty;
        /// <summary>
        /// 下载链接
        /// </summary>
        public string DownloadPath { get; set; } = string.Empty;
        /// <summary>
        /// 下载结果
        /// </summary>
        public string DownloadMsg { get; set; } = string.Empty;
        /// <summary>
        /// 上传时间
        /// </summary>
        public long PutTime { get; set; }
        /// <summary>
        /// 存储文件大小
        /// </summary>
        public long FileSize { get; set; }
        /// <summary>
        /// 是否下载过
        /// </summary>
        public bool IsDownload { get; set; }
        /// <summary>
        /// 下载状态
        /// </summary>
        public Lanravia.Enum.HasDownloadStatus HasDownloadStatus { get; set; }
        /// <summary>
        /// 行为表
        /// </summary>
        public virtual OssStorageMonitor Monitor { get; set; }

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;
    }
}
