/*
 * Selects the configured storage back end, checks uploads against per-type extension and size
 * rules, stores the files and records an upload log. Every upload path (direct-upload token
 * request, posted file, remote URL, editor upload) runs Check, builds a dated storage path with
 * GetOutFilePath, hands the data to the current IFileUpload and, on success, calls WriteLog.
 * Back-end instances are created on demand and cached per implementation type name under a lock;
 * ReSet empties that cache so the next access re-creates them from current settings. Other helpers
 * carry cookies for upload controls that post without them, and SaveFileList stores one page of a
 * cloud storage listing for a sync task.
 */
using Lanravia.BLL;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// 上传帮助类：按上传设置选择当前的存储方式(IFileUpload)，检查类型和大小，记录上传日志
    /// </summary>
    public static partial class UploadHelper
    {
        #region 上传方式
        /// <summary>
        /// 上传方式与实现类
        /// </summary>
        private static readonly Dictionary<UploadMode, Type> modeTypes = new Dictionary<UploadMode, Type>()
        {
            { UploadMode.Local, typeof(LocalUpload) },
            { UploadMode.QiNiu, typeof(QiNiuUpload) }
        };

        /// <summary>
        /// Cache of initialised back ends, keyed by implementation type full name. It is also the
        /// lock object shared by GetInstance and ReSet.
        /// </summary>
        private static readonly Dictionary<string, IFileUpload> instances = new Dictionary<string, IFileUpload>();

        /// <summary>
        /// 当前的上传方式
        /// </summary>
        public static IFileUpload FileUpload { get { return GetInstance(GetCurrent()); } }

        /// <summary>
        /// 获取上传方式列表，键为实现类全名
        /// </summary>
        public static Dictionary<string, string> GetUploadList()
        {
            // Keys are implementation type full names, the same strings stored in the upload
            // configuration and used as cache keys.
            return modeTypes.ToDictionary(m => m.Value.FullName, m => m.Key.Lanravia_GetDescription());
        }

        /// <summary>
        /// 获取当前上传方式，未设置时为本地上传
        /// </summary>
        public static string GetCurrent()
        {
            string mode = UploadConfigManager.GetConfigByCache().UploadMode;
            // A configured value that is not a known implementation name, including null or empty,
            // falls back to local storage.
            return GetUploadList().ContainsKey(mode ?? "") ? mode : typeof(LocalUpload).FullName;
        }

        /// <summary>
        /// 获取上传方式的实例，未知方式返回null
        /// </summary>
        public static IFileUpload GetInstance(string mode)
        {
            lock (instances)
            {
                // A null mode is looked up as an empty string, which is never stored, so it falls
                // through to the type search.
                if (!instances.TryGetValue(mode ?? "", out IFileUpload upload))
                {
                    Type type = modeTypes.Values.FirstOrDefault(m => m.FullName == mode);
                    if (type == null)
                    {
                        // Unknown modes return null without being cached, so a later call with the
                        // same name searches again.
                        return null;
                    }
                    upload = (IFileUpload)Activator.CreateInstance(type);
                    // Init runs before the instance is stored, and both steps happen inside the
                    // lock, so other callers only get instances that have been initialised.
                    upload.Init();
                    instances[mode] = upload;
                }
                return upload;
            }
        }

        /// <summary>
        /// 设置修改后重新读取
        /// </summary>
        public static void ReSet()
        {
            lock (instances)
            {
                // Clearing makes GetInstance create and Init a fresh instance on next use, which
                // is how changed upload settings take effect.
                instances.Clear();
            }
        }
        #endregion

        #region Cookie（flash等上传控件不带cookie）
        /// <summary>
        /// 上传控件提交数据中的cookie片段："uploadcookie":"..."
        /// </summary>
        public static string GetCookieValue()
        {
            string cookie = HttpContext.Current?.Request.Headers["Cookie"] ?? "";
            // The raw Cookie header is escaped with JavaScriptStringEncode so it can sit as a JSON
            // property in the upload control's post data. UpdateCookie reads it back on the
            // receiving request.
            return "\"uploadcookie\":\"" + HttpUtility.JavaScriptStringEncode(cookie) + "\"";
        }

        /// <summary>
        /// 用提交的uploadcookie还原当前请求的cookie
        /// </summary>
        public static void UpdateCookie()
        {
            string cookie = PostHelper.Get("uploadcookie", "");
            if (HttpContext.Current == null || string.IsNullOrWhiteSpace(cookie))
            {
                return;
            }
            // Each name=value pair replaces any request cookie of the same name. Fragments without
            // '=' or starting with '=' are skipped, and later '=' characters stay in the value,
            // e.g. "a=b=c" gives cookie a with value "b=c".
            foreach (string item in cookie.Split(';'))
            {
                int index = item.IndexOf('=');
                if (index > 0)
                {
                    string name = item.Substring(0, index).Trim();
                    HttpContext.Current.Request.Cookies.Remove(name);
                    HttpContext.Current.Request.Cookies.Add(new HttpCookie(name, item.Substring(index + 1).Trim()));
                }
            }
        }
        #endregion

        #region 类型与大小
        /// <summary>
        /// 最大上传大小，单位B；设置为0时不限制
        /// </summary>
        public static long GetMaxSize(UploadType utype)
        {
            UploadConfig config = UploadConfigManager.GetConfigByCache();
            int size;
            switch (utype)
            {
                // Every setting is multiplied by 1024 below, so the values are kilobytes. Image
                // types, including the WeChat image variants, share ImgSize.
                case UploadType.image: case UploadType.imageremote: case UploadType.eifs: case UploadType.weixinimage: case UploadType.weixinthumbimage: case UploadType.weixinnewsimage: size = config.ImgSize; break;
                case UploadType.userPhoto: size = config.UserPhotoSize; break;
                case UploadType.favicon: size = config.IconSize; break;
                case UploadType.rar: size = config.RarSize; break;
                case UploadType.flash: size = config.FlashSize; break;
                case UploadType.media: case UploadType.weixinvideo: case UploadType.weixinvoice: size = config.MediaSize; break;
                case UploadType.file: case UploadType.pdf: size = config.FileSize; break;
                case UploadType.userFile: size = config.UserFileSize; break;
                case UploadType.jar: size = config.JarSize; break;
                case UploadType.apk: size = config.ApkSize; break;
                case UploadType.excel: size = config.ExcelSize; break;
                case UploadType.sql: size = config.SqlSize; break;
                case UploadType.word: size = config.WordSize; break;
                case UploadType.Woff: case UploadType.Woff2: case UploadType.Ttf: case UploadType.Eot: case UploadType.Svg: size = config.FontFileSize; break;
                // none gets a zero-byte limit, but Check rejects none before it reaches the size
                // test.
                case UploadType.none: return 0;
                default: size = config.OtherSize; break;
            }
            // A positive setting is converted to bytes, e.g. 2048 becomes 2,097,152. Zero or a
            // negative value yields int.MaxValue bytes. Using 1024L keeps the multiplication in
            // long, so large settings do not overflow int.
            return size > 0 ? size * 1024L : int.MaxValue;
        }

        /// <summary>
        /// 允许的后缀名，格式：.jpg;.png
        /// </summary>
        public static string GetUploadExts(UploadType utype)
        {
            switch (utype)
            {
                // Extensions are lower-case with a leading dot and separated by ';', the form
                // CheckExtCan compares against.
                case UploadType.image: case UploadType.imageremote: case UploadType.userPhoto: case UploadType.weixinimage: case UploadType.weixinnewsimage: return ".jpg;.jpeg;.png;.gif;.bmp;.webp";
                case UploadType.weixinthumbimage: return ".jpg;.jpeg";
                case UploadType.eifs: return ".gif;.png;.jpg;.jpeg";
                case UploadType.favicon: return ".ico";
                case UploadType.rar: return ".rar;.zip;.7z;.gz;.tar";
                case UploadType.flash: return ".swf;.flv";
                case UploadType.media: return ".mp4;.webm;.ogg;.mp3;.wav;.avi;.wmv;.mov;.flv;.mkv";
                case UploadType.weixinvideo: return ".mp4";
                case UploadType.weixinvoice: return ".mp3;.wma;.wav;.amr";
                case UploadType.file: case UploadType.userFile: return ".doc;.docx;.xls;.xlsx;.ppt;.pptx;.pdf;.txt;.rar;.zip;.7z;.jpg;.jpeg;.png;.gif";
                case UploadType.pdf: return ".pdf";
                case UploadType.jar: return ".jar";
                case UploadType.apk: return ".apk";
                case UploadType.excel: return ".xls;.xlsx;.csv";
                case UploadType.sql: return ".sql";
                case UploadType.word: return ".doc;.docx";
                case UploadType.Woff: return ".woff";
                case UploadType.Woff2: return ".woff2";
                case UploadType.Ttf: return ".ttf";
                case UploadType.Eot: return ".eot";
                case UploadType.Svg: return ".svg";
                case UploadType.allfile: return ".jpg;.jpeg;.png;.gif;.bmp;.webp;.ico;.doc;.docx;.xls;.xlsx;.csv;.ppt;.pptx;.pdf;.txt;.rar;.zip;.7z;.mp4;.mp3;.swf;.flv";
                // Types without a case here, such as none, get an empty list, so CheckExtCan
                // rejects every extension for them.
                default: return "";
            }
        }

        /// <summary>
        /// 获取文件后缀名（小写带点，去掉?和#后的参数）
        /// </summary>
        public static string GetFileExts(string path)
        {
            // Query and fragment are cut first, so "a/b.JPG?v=1" yields ".jpg".
            path = (path ?? "").Split('?', '#')[0];
            int index = path.LastIndexOf('.');
            // A dot in a folder name is ignored, e.g. "v1.2/readme" returns an empty string.
            if (index < 0 || index < path.LastIndexOf('/'))
            {
                return "";
            }
            return path.Substring(index).ToLower();
        }

        /// <summary>
        /// 检查后缀名是否允许上传
        /// </summary>
        public static bool CheckExtCan(UploadType utype, string ext)
        {
            // The match is exact after lowering ext, so an extension passed without its leading
            // dot never matches.
            return !string.IsNullOrWhiteSpace(ext) && GetUploadExts(utype).Split(';').Contains(ext.ToLower());
        }
        #endregion

        #region 上传
        /// <summary>
        /// 获取前端直传的token，并记录上传日志
        /// </summary>
        public static ResultModel GetUploadToken(GetUploadTokenModel model)
        {
            // The result carries the caller's language from the start, so early errors are
            // localised as well.
            ResultModel r = new ResultModel("GetUploadToken", model?.lang ?? 0);
            if (model == null || model.files == null || model.files.Count == 0)
            {
                return r.Set(false, 1000, "请选择要上传的文件！");
            }
            IFileUpload upload = FileUpload;
            List<UploadTokenResult> list = new List<UploadTokenResult>();
            // Files are checked and tokenised in order, and the method returns on the first
            // failure. Files handled before that failure have already been logged, and their
            // tokens are not returned.
            foreach (TokenFromUploadFile file in model.files)
            {
                string ext = GetFileExts(file.name);
                ResultModel check = Check(model.uploadtype, ext, file.size);
                if (!check.success)
                {
                    return check.Set(model.lang);
                }
                string outFilePath = GetOutFilePath(model.uploadtype, ext);
                // The server fixes the storage path and passes it to the back end with the
                // client's UUID, so the returned token targets that path.
                ResultModel<UploadTokenResult> token = upload.GetUploaderToken(model.uploadtype, file.UUID, outFilePath, file.name);
                if (!token.success)
                {
                    return token.ToResultModel().Set(model.lang);
                }
                // The log entry is written when the token is issued, not after the client finishes
                // uploading.
                WriteLog(model.uploadtype, file.name, ext, upload.GetFileUrl(outFilePath), file.size);
                list.Add(token.content);
            }
            return r.Set(true, 0, "获取成功！", list);
        }

        /// <summary>
        /// 上传控件上传文件，content为 {filename:文件地址,...}
        /// </summary>
        public static ResultModel JqueryUploaderUpload(HttpPostedFile file, UploadType utype, bool keepName)
        {
            if (file == null || file.ContentLength <= 0)
            {
                return new ResultModel("JqueryUploader").Set(false, 1000, "请选择要上传的文件！");
            }
            return Save(utype, file.FileName, file.ContentLength, file.InputStream, false, keepName);
        }

        /// <summary>
        /// 下载远程文件（或本站文件、data:base64）转存到当前上传方式
        /// </summary>
        public static ResultModel JqueryUploaderRemote(string url, UploadType utype)
        {
            ResultModel r = new ResultModel("JqueryUploaderRemote");
            if (string.IsNullOrWhiteSpace(url))
            {
                return r.Set(false, 1000, "请输入远程文件地址！");
            }
            byte[] data;
            // The default name is the last path segment without query or fragment, e.g.
            // /x/a.png?s=1 gives a.png. Save takes the extension from it.
            string fileName = url.Split('?', '#')[0];
            fileName = fileName.Substring(fileName.LastIndexOf('/') + 1);
            try
            {
                if (url.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
                {
                    // data:image/png;base64,....
                    data = Convert.FromBase64String(url.Substring(url.IndexOf(',') + 1));
                    // For data URLs, the name comes from the media type:
                    // "data:image/png;base64,..." yields "data.png". The part after the first
                    // comma must be base64, or decoding throws into the catch below.
                    fileName = "data." + url.Substring(5, url.IndexOf(';') - 5).Split('/').Last();
                }
                else if (url.StartsWith("/") && !url.StartsWith("//"))
                {
                    // 本站地址只读取上传的文件（UpLoadFiles/下）
                    string path = new LocalUpload().GetPhysicalPath(url);
                    // GetPhysicalPath returns null for paths it does not accept, which becomes
                    // error 1001 without reading the disk.
                    if (path == null)
                    {
                        return r.Set(false, 1001, "远程文件获取失败：文件路径不正确！");
                    }
                    data = File.ReadAllBytes(path);
                }
                else
                {
                    using (WebClient client = new WebClient())
                    {
                        // Protocol-relative addresses starting with "//" get an http: prefix
                        // because WebClient needs an absolute address.
                        data = client.DownloadData(url.StartsWith("//") ? "http:" + url : url);
                    }
                }
            }
            catch (Exception ex)
            {
                // Decode, read and download failures all come back as code 1001 carrying the
                // exception message, rather than as exceptions.
                return r.Set(false, 1001, "远程文件获取失败：" + ex.Message);
            }
            using (MemoryStream stream = new MemoryStream(data))
            {
                // Remote bytes go through the same Save path as posted files, always with a
                // generated name.
                return Save(utype, fileName, data.Length, stream, false, false);
            }
        }

        /// <summary>
        /// 编辑器上传文件；未传文件时抓取remote中的远程图片（多个用,分隔）
        /// </summary>
        public static ResultModel KindeditorUpload(UploadType utype, HttpPostedFile file, string remote = "")
        {
            if (file != null && file.ContentLength > 0)
            {
                // A posted file takes priority, and remote is ignored whenever a file is present.
                return Save(utype, file.FileName, file.ContentLength, file.InputStream, true, false);
            }
            ResultModel r = new ResultModel("KindeditorUpload");
            if (string.IsNullOrWhiteSpace(remote))
            {
                return r.Set(false, 1000, "请选择要上传的文件！", new MyDictionary<string, object>() { { "error", 1 }, { "message", "请选择要上传的文件！" }, { "state", "请选择要上传的文件！" } });
            }
            var list = new List<MyDictionary<string, object>>();
            foreach (string source in remote.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ResultModel one = JqueryUploaderRemote(source.Trim(), utype);
                // Each source is fetched on its own. url comes from the filename key that Save
                // adds on success, and state is either SUCCESS or that source's error message.
                list.Add(new MyDictionary<string, object>() { { "source", source.Trim() }, { "url", (one.content as MyDictionary<string, object>)?.GetStringValue("filename") ?? "" }, { "state", one.success ? "SUCCESS" : one.showMessage } });
            }
            // The batch succeeds if at least one source succeeded. The top-level url is the first
            // non-empty one, and the full per-source list is returned too.
            bool success = list.Any(m => (string)m["state"] == "SUCCESS");
            return r.Set(success, success ? 0 : 1001, success ? "上传成功！" : "远程文件上传失败！", new MyDictionary<string, object>() { { "error", success ? 0 : 1 }, { "state", success ? "SUCCESS" : "ERROR" }, { "url", list.Select(m => (string)m["url"]).FirstOrDefault(m => m != "") ?? "" }, { "list", list } });
        }

        /// <summary>
        /// 编辑器的文件列表
        /// </summary>
        public static ResultModel KindeditorFileList(UploadType utype, string path, string order)
        {
            IFileUpload upload = FileUpload;
            return upload.KindeditorFileList(utype, upload.GetRootUrl(), path ?? "", order ?? "");
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 检查类型和大小
        /// </summary>
        private static ResultModel Check(UploadType utype, string ext, long size)
        {
            ResultModel r = new ResultModel("UploadHelper");
            if (utype == UploadType.none)
            {
                return r.Set(false, 1010, "未知的上传类型！");
            }
            if (!CheckExtCan(utype, ext))
            {
                return r.Set(false, 1011, "不允许上传该类型的文件：" + ext);
            }
            if (size > GetMaxSize(utype))
            {
                // The limit is shown in readable form via FileHelper.GetSizeDisplayName.
                return r.Set(false, 1012, "文件大小超过限制：" + FileHelper.GetSizeDisplayName(GetMaxSize(utype)));
            }
            return r.Set(true, 0, "");
        }

        /// <summary>
        /// 存储路径：UpLoadFiles/类型/日期/时间_随机数.后缀
        /// </summary>
        private static string GetOutFilePath(UploadType utype, string ext, string name = null)
        {
            DateTime now = TimeHelper.Now;
            // imageremote uploads share the image folder.
            string dir = (utype == UploadType.imageremote ? UploadType.image : utype).ToString();
            // Produces UpLoadFiles/{type}/{yyyyMMdd}/{yyyyMMddHHmmss}_{NNNN}{ext}, where NNNN is
            // 1000–9999 from a Random seeded by a new Guid. When name is given, it replaces the
            // timestamp-and-number part.
            return $"UpLoadFiles/{dir}/{now:yyyyMMdd}/" + (name ?? $"{now:yyyyMMddHHmmss}_{new Random(Guid.NewGuid().GetHashCode()).Next(1000, 10000)}") + ext;
        }

        /// <summary>
        /// 检查并保存到当前上传方式，成功后记录日志
        /// </summary>
        private static ResultModel Save(UploadType utype, string fileName, long size, Stream stream, bool isEditor, bool keepName)
        {
            // Only the last path segment is kept, so a client path like C:\docs\a.png becomes
            // a.png before the extension is taken.
            fileName = Path.GetFileName(fileName ?? "");
            string ext = GetFileExts(fileName);
            ResultModel r = Check(utype, ext, size);
            if (!r.success)
            {
                // Failures carry error, message and state keys so editor and uploader clients find
                // the message in their own fields.
                r.content = new MyDictionary<string, object>() { { "error", 1 }, { "message", r.showMessage }, { "state", r.showMessage } };
                return r;
            }
            IFileUpload upload = FileUpload;
            // With keepName, the original name without extension is reused in the dated folder, so
            // two files with the same name on one day get the same path.
            string outFilePath = GetOutFilePath(utype, ext, keepName ? Path.GetFileNameWithoutExtension(fileName) : null);
            r = isEditor ? upload.KindeditorUpload(utype, outFilePath, stream) : upload.JqueryUploaderUpload(utype, outFilePath, fileName, stream);
            if (r.success)
            {
                string url = upload.GetFileUrl(outFilePath);
                WriteLog(utype, fileName, ext, url, size);
                // Whatever content the back end returned is kept, and these keys are added or
                // overwritten, so filename and url always hold the address from GetFileUrl.
                var content = r.content as MyDictionary<string, object> ?? new MyDictionary<string, object>();
                content.Lanravia_AddOrCover(new KeyValuePair<string, object>("filename", url))
                    .Lanravia_AddOrCover(new KeyValuePair<string, object>("url", url))
                    .Lanravia_AddOrCover(new KeyValuePair<string, object>("error", 0))
                    .Lanravia_AddOrCover(new KeyValuePair<string, object>("state", "SUCCESS"))
                    .Lanravia_AddOrCover(new KeyValuePair<string, object>("title", fileName))
                    .Lanravia_AddOrCover(new KeyValuePair<string, object>("original", fileName))
                    .Lanravia_AddOrCover(new KeyValuePair<string, object>("type", ext))
                    .Lanravia_AddOrCover(new KeyValuePair<string, object>("size", size));
                r.content = content;
            }
            return r;
        }

        /// <summary>
        /// 记录上传日志
        /// </summary>
        private static void WriteLog(UploadType utype, string fileName, string ext, string url, long size)
        {
            PermissionsAdmin admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>()?.UserModel;
            // Anonymous uploads are logged with ID 0 and empty names, together with the currently
            // configured storage mode.
            UploadFileLogManager.Insert(utype, GetCurrent(), admin?.ID ?? 0, admin?.UserName ?? "", admin?.Name ?? "", fileName, ext, url, size);
        }

        /// <summary>
        /// 把一页云存储列表写入OssStorage并更新任务的Marker；没有下一页时任务结束，等待下次执行
        /// </summary>
        internal static ResultModel SaveFileList(long ossStorageMonitorId, IList<OssStorage> list, string nextMarker)
        {
            OssStorageMonitor monitor = OssStorageMonitorManager.GetModelbyId(ossStorageMonitorId);
            if (monitor == null)
            {
                return new ResultModel("OssStorage").Set(false, 6000, "未找到云存储任务！");
            }
            foreach (OssStorage item in list)
            {
                item.OssStorageMonitorId = monitor.ID;
                // Each item takes the task's download flag and a download path built from the task
                // prefix, download folder and its own key.
                item.IsDownload = monitor.IsDownload;
                item.DownloadPath = OssStorageManager.GetDownloadPath(monitor.Prefix, monitor.DownloadDir, item.Key);
            }
            ResultModel r = OssStorageManager.Insert(list);
            if (r.success)
            {
                // An empty next marker means the listing is complete. The task is then flagged as
                // finished and scheduled IntervalTime minutes from now; otherwise its next time is
                // kept and the marker is stored for the following page.
                bool isEnd = string.IsNullOrEmpty(nextMarker);
                OssStorageMonitorManager.Update(monitor.ID, !isEnd, isEnd ? DateTime.Now.AddMinutes(monitor.IntervalTime) : monitor.NextTime, nextMarker);
                // The monitor is updated only after a successful insert, so when the insert fails
                // the stored marker stays where it was.
                r.Set(true, 0, $"同步{list.Count}个文件" + (isEnd ? "，已同步完成" : ""));
            }
            return r;
        }
        #endregion

        #region 模型
        /// <summary>
        /// 获取上传token的参数
        /// </summary>
        public class GetUploadTokenModel
        {
            public long lang { get; set; }
            /// <summary>
            /// Defaults to none, so a request that omits the type fails Check.
            /// </summary>
            public UploadType uploadtype { get; set; } = UploadType.none;
            public IList<TokenFromUploadFile> files { get; set; }
        }

        /// <summary>
        /// 要上传的文件
        /// </summary>
        public class TokenFromUploadFile
        {
            /// <summary>
            /// 前端文件唯一码
            /// </summary>
            public string UUID { get; set; }
            /// <summary>
            /// 原文件名
            /// </summary>
            public string name { get; set; }
            /// <summary>
            /// 大小B
            /// </summary>
            public long size { get; set; }
        }

        /// <summary>
        /// 前端直传需要的参数
        /// </summary>
        public class UploadTokenResult
        {
            public string UUID { get; set; }
            /// <summary>
            /// 上传地址
            /// </summary>
            public string uploadUrl { get; set; }
            /// <summary>
            /// 上传时附带的表单参数
            /// </summary>
            public MyDictionary<string, string> formData { get; set; } = new MyDictionary<string, string>();
            /// <summary>
            /// 文件的表单名称
            /// </summary>
            public string fileName { get; set; }
            /// <summary>
            /// 返回结果中文件路径的变量名
            /// </summary>
            public string resultName { get; set; }
            /// <summary>
            /// 存储路径
            /// </summary>
            public string filePath { get; set; }
            /// <summary>
            /// 上传后的访问地址
            /// </summary>
            public string fileUrl { get; set; }
        }
        #endregion
    }
}
