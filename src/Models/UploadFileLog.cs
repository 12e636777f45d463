using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 上传日志
    /// </summary>
    [Serializable]
    public class UploadFileLog : IAdminModels
    {
        /// <summary>
        /// Id
        /// </summary>
        private long _ID;
        /// <summary>
        /// Id
        /// </summary>
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public UploadType UploadType { get; set; } = UploadType.none;
        /// <summary>
        /// 来源方式
        /// </summary>
        private string _UploadMode = "";
        /// <summary>
        /// 来源的方式
        /// </summary>
        public string UploadMode
        {
            // Text fields start as empty strings rather than null, and UploadType starts as none.
            get { return _UploadMode; }
            set { _UploadMode = value; }
        }
        /// <summary>
        /// 旧文件名称
        /// </summary>
        public string OldFileName { get; set; } = string.Empty;
        /// <summary>
        /// 名称
        /// </summary>
        private string _Name = string.Empty;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// 路径
        /// </summary>
        public string FilePath { get; set; } = string.Empty;
        /// <summary>
        /// 文件类型
        /// </summary>
        public string FileExt { get; set; } = string.Empty;
        /// <summary>
        /// 大小
        /// </summary>
        public long Size { get; set; }
        /// <summary>
        /// 被添加时间
        /// </summary>
        private DateTime _AddTime = TimeHelper.Now;
        /// <summary>
        /// 被添加时间
        /// 支持自定义查询、排序
        /// </summary>
        public DateTime AddTime
        {
            // Defaults to TimeHelper.Now when the object is created, so a record keeps its
            // creation time unless AddTime is set.
            get { return _AddTime; }
            set { _AddTime = value; }
        }
        /// <summary>
        /// 添加者IP
        /// </summary>
        private string _AddIp = string.Empty;
        /// <summary>
        /// 添加者IP
        /// </summary>
        public string AddIp
        {
            // AddIp stays empty until it is set; nothing here fills it from the request.
            get { return _AddIp; }
            set { _AddIp = value; }
        }
    }
}
