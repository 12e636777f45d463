/*
 * Stores one file-upload setup: the upload mode, a storage bucket with its root URL, its access
 * and secret keys, an optional upload zone, and when and from which IP the record was added and
 * last changed. Every string starts empty, and both times start at TimeHelper.Now when the object
 * is built, so a new instance holds no nulls until a caller assigns them.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 文件上传配置类
    /// </summary>
    [Serializable]
    public class FileUploadConfig : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        private long _ID;
        /// <summary>
        /// 上传方式
        /// </summary>
        private string _UploadMode = string.Empty;
        /// <summary>
        /// 用于文件存储的图片空间名称
        /// </summary>
        private string _BucketName = string.Empty;
        /// <summary>
        ///  图片空间绑定的一级域名，结尾无"/"。
        /// </summary>
        private string _RootUrl = string.Empty;
        /// <summary>
        /// 上传key
        /// </summary>
        private string _AccessKey = string.Empty;
        /// <summary>
        /// 上传secret
        /// </summary>
        private string _SecretKey = string.Empty;
        /// <summary>
        /// 是上传线路,不填自动搜索 ,华东：Qiniu.Http.Zone.ZONE_CN_East ;华北：Qiniu.Http. Zone.ZONE_CN_North ;华南：Qiniu.Http.Zone.ZONE_CN_South
        /// </summary>
        private string _PointZone = string.Empty;
        /// <summary>
        /// 添加时间（该对象不应该使用属性赋值）
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        /// <summary>
        /// 添加Ip（该对象不应该使用属性赋值）
        /// </summary>
        private string _addIp = string.Empty;
        /// <summary>
        /// 上次修改时间（该对象不应该使用属性赋值）
        /// </summary>
        private DateTime _lastTime = TimeHelper.Now;
        /// <summary>
        /// 上次修改Ip（该对象不应该使用属性赋值）
        /// </summary>
        private string _lastIp = string.Empty;
        /// <summary>
        /// Each property reads and writes its private field directly, with no checks or conversion.
        /// </summary>
        public long ID { get => _ID; set => _ID = value; }
        public string UploadMode { get => _UploadMode; set => _UploadMode = value; }
        public string BucketName { get => _BucketName; set => _BucketName = value; }
        /// <summary>
        /// RootUrl carries no trailing "/", so code that joins it to a file path must add the
        /// separator itself.
        /// </summary>
        public string RootUrl { get => _RootUrl; set => _RootUrl = value; }
        public string AccessKey { get => _AccessKey; set => _AccessKey = value; }
        public string SecretKey { get => _SecretKey; set => _SecretKey = value; }
        public string PointZone { get => _PointZone; set => _PointZone = value; }
        /// <summary>
        /// AddTime and LastTime default to the time the object was constructed, so an unset value
        /// shows when the instance was built, not when it was stored.
        /// </summary>
        public DateTime AddTime { get => _addTime; set => _addTime = value; }
        public string AddIp { get => _addIp; set => _addIp = value; }
        public DateTime LastTime { get => _lastTime; set => _lastTime = value; }
        public string LastIp { get => _lastIp; set => _lastIp = value; }
    }
}
