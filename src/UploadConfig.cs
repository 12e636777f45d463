/*
 * Serializable settings model for uploads: per-type size caps, per-user daily and monthly quotas,
 * upload mode choices and add/last audit stamps. It holds data only. Some properties wrap the
 * private fields below, while the rest are auto-properties with their own initial values. A new
 * instance therefore starts with every limit at 0, empty mode strings, IsUseServerUpload set to
 * true, and both timestamps read from TimeHelper.Now at construction. The type enforces no units:
 * comments name KB for images and bytes for some quotas, and every value is an int.
 */
using System;
using Lanravia;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// Marks the type for .NET runtime serialization, which works on fields, so both these named
    /// fields and the hidden backing fields of the auto-properties are included.
    /// </summary>
    [Serializable]

    public class UploadConfig : IModels
    {
        #region private

        /// <summary>
        /// Backs ID; it starts at 0 on a new instance.
        /// </summary>
        private long _ID = 0;
        /// <summary>
        /// Backs UploadMode; StaticUploadMode is a separate auto-property with its own empty
        /// default.
        /// </summary>
        private string _UploadMode = "";//上传模式，单选
        /// <summary>
        /// This is the only limit with its unit written beside it; as an int, the largest possible
        /// cap is 2,147,483,647 KB.
        /// </summary>
        private int _ImgSize = 0;//图片大小，KB
        /// <summary>
        /// Backing fields for the per-type caps through OtherSize; each defaults to 0, and nothing
        /// in this type reads them, so what 0 means is left to callers.
        /// </summary>
        private int _IconSize = 0;
        private int _RarSize = 0;
        private int _FlashSize = 0;
        private int _MediaSize = 0;
        private int _FileSize = 0;
        private int _ApkSize = 0;
        private int _JarSize = 0;
        private int _OtherSize = 0;
        /// <summary>
        /// Backs UserPhotoSize; the monthly figure below is documented as a byte count, and an int
        /// holds at most 2,147,483,647, just under 2 GiB.
        /// </summary>
        private int _UserPhotoSize = 0;
        /// <summary>
        /// Monthly photo quota; the evaluation and work-order quotas are auto-properties and have
        /// no field in this region.
        /// </summary>
        private int _UserPhotoMonthLimit = 0;
        private int _UserFileSize = 0;
        private int _UserFileMonthLimit = 0;
        /// <summary>
        /// Per its property doc this is a count of uploads per day, unlike the size-based values
        /// around it.
        /// </summary>
        private int _UserFileDayLimit = 0;
        /// <summary>
        /// Set when the object is built, so a new instance carries its creation time even before
        /// any caller sets AddTime.
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        /// <summary>
        /// Both IP fields start empty rather than null.
        /// </summary>
        private string _addIp = string.Empty;
        /// <summary>
        /// Also stamped at construction; AddTime and LastTime come from separate reads of
        /// TimeHelper.Now, so they may differ slightly.
        /// </summary>
        private DateTime _lastTime = TimeHelper.Now;
        private string _lastIp = string.Empty;

        #endregion private

        #region public

        /// <summary>
        /// 自增id
        /// </summary>
        public long ID { get => _ID; set => _ID = value; }
        /// <summary>
        /// 上传图片Token模式
        /// </summary>
        public string UploadMode { get => _UploadMode; set => _UploadMode = value; }
        /// <summary>
        /// 图片预览最小尺寸
        /// </summary>
        public int StartLimitDownSize { get; set; } = 0;
        /// <summary>
        /// 图片可以预览最大尺寸
        /// </summary>
        public int DownLoadLimitSize { get; set; } = 0;
        /// <summary>
        /// Sql最大限制Byte
        /// </summary>
        public int SqlSize { get; set; } = 0;
        /// <summary>
        /// 图片大小限制，KB
        /// </summary>
        public int ImgSize { get => _ImgSize; set => _ImgSize = value; }
        /// <summary>
        /// 图片Icon大小限制
        /// </summary>
        public int IconSize { get => _IconSize; set => _IconSize = value; }
        /// <summary>
        /// 压缩包大小限制
        /// </summary>
        public int RarSize { get => _RarSize; set => _RarSize = value; }
        /// <summary>
        /// Swf，Flv大小限制
        /// </summary>
        public int FlashSize { get => _FlashSize; set => _FlashSize = value; }
        /// <summary>
        /// 音视频大小限制
        /// </summary>
        public int MediaSize { get => _MediaSize; set => _MediaSize = value; }
        /// <summary>
        /// 文件上传大小现在
        /// </summary>
        public int FileSize { get => _FileSize; set => _FileSize = value; }
        /// <summary>
        /// Apk安装包大小限制
        /// </summary>
        public int ApkSize { get => _ApkSize; set => _ApkSize = value; }
        /// <summary>
        /// Jar文件大小限制
        /// </summary>
        public int JarSize { get => _JarSize; set => _JarSize = value; }
        /// <summary>
        /// 其他文件大小限制
        /// </summary>
        public int OtherSize { get => _OtherSize; set => _OtherSize = value; }
        /// <summary>
        /// 字体文件上传限制
        /// </summary>
        public int FontFileSize { get; set; } = 0;
        /// <summary>
        /// Excel字节大小限制
        /// </summary>
        public int ExcelSize { get; set; } = default(int);
        /// <summary>
        /// Word字节大小限制
        /// </summary>
        public int WordSize { get; set; } = default(int);
        /// <summary>
        /// 用户上传图片文件大小
        /// </summary>
        public int UserPhotoSize { get => _UserPhotoSize; set => _UserPhotoSize = value; }
        /// <summary>
        /// 用户图片每月限制字节数
        /// </summary>
        public int UserPhotoMonthLimit { get => _UserPhotoMonthLimit; set => _UserPhotoMonthLimit = value; }
        /// <summary>
        /// 用户文件单个文件大小
        /// </summary>
        public int UserFileSize { get => _UserFileSize; set => _UserFileSize = value; }
        /// <summary>
        /// 用户文件每月最大
        /// </summary>
        public int UserFileMonthLimit { get => _UserFileMonthLimit; set => _UserFileMonthLimit = value; }
        /// <summary>
        /// 用户每天最大上传数量
        /// </summary>
        public int UserFileDayLimit { get => _UserFileDayLimit; set => _UserFileDayLimit = value; }
        /// <summary>
        /// 用户评价上传图片每月限额
        /// </summary>
        public int UserEvaluateImageMonthLimit { get; set; } = default(int);
        /// <summary>
        /// 用户评价图片上传每日限额
        /// </summary>
        public int UserEvaluateImageDayLimit { get; set; } = default(int);
        /// <summary>
        /// 用户工单每月上传图片限额
        /// </summary>
        public int UserWorkorderImageMonthLimit { get; set; } = default(int);
        /// <summary>
        /// 用户工单每日上传图片限额
        /// </summary>
        public int UserWorkorderImageDayLimit { get; set; } = default(int);
        /// <summary>
        /// 用户工单每月上传的视频文件限额
        /// </summary>
        public int UserWorkorderVideoMonthLimit { get; set; } = default(int);
        /// <summary>
        /// 用户工单每日上传视频文件限额
        /// </summary>
        public int UserWorkorderVideoDayLimit { get; set; } = default(int);
        /// <summary>
        /// 用户图片单文件限额
        /// </summary>
        public int UserImageSizeLimit { get; set; } = default(int);
        /// <summary>
        /// 用户视频单文件限额
        /// </summary>
        public int UserVideoSizeLimit { get; set; } = default(int);
        /// <summary>
        /// 静态管理上传方式
        /// </summary>
        public string StaticUploadMode { get; set; } = "";
        /// <summary>
        /// 是否使用服务器上传接口
        /// </summary>
        public bool IsUseServerUpload { get; set; } = true; 

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime AddTime { get => _addTime; set => _addTime = value; }
        /// <summary>
        /// 创建ip
        /// </summary>
        public string AddIp { get => _addIp; set => _addIp = value; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime LastTime { get => _lastTime; set => _lastTime = value; }
        /// <summary>
        /// 修改ip
        /// </summary>
        public string LastIp { get => _lastIp; set => _lastIp = value; }

        #endregion public
    }
}
