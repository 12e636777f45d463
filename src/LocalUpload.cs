/*
 * Stores uploaded files under the site's UpLoadFiles/ folder and serves them from a configurable
 * root URL. Init must run first, because every URL and path method builds on rootUrl. Upload and
 * delete turn a public URL or stored path into a physical path through GetPhysicalPath, and refuse
 * anything it rejects. Listing reads the folder tree either for the editor browser, shaped by the
 * shared GetKindeditorList, or page by page with MD5 hashes for SaveFileList.
 */
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lanravia
{
    public static partial class UploadHelper
    {
        /// <summary>
        /// 本地服务器上传：文件保存在网站的UpLoadFiles/目录
        /// </summary>
        public class LocalUpload : IFileUpload
        {
            /// <summary>
            /// Public URL prefix for stored files, always ending in '/'; stays "/" until Init reads
            /// the settings.
            /// </summary>
            private string rootUrl = "/";

            public void Init()
            {
                // 本地上传的根地址取上传参数设置中的文件根地址，默认为/
                string url = FileUploadConfigManager.GetModelByCache(typeof(LocalUpload).FullName).RootUrl;
                // A blank setting gives "/"; otherwise exactly one trailing slash is kept, so
                // "/files" and "/files//" both become "/files/".
                rootUrl = string.IsNullOrWhiteSpace(url) ? "/" : url.TrimEnd('/') + "/";
            }

            public string GetRootUrl()
            {
                return rootUrl;
            }

            public string GetFileUrl(string outFilePath)
            {
                // Leading slashes are dropped so that, with rootUrl "/", "/UpLoadFiles/a.jpg"
                // gives "/UpLoadFiles/a.jpg" rather than a doubled slash; null counts as an empty
                // path.
                return rootUrl + (outFilePath ?? "").TrimStart('/');
            }

            public KeyValuePair<string, string> GetValueName()
            {
                // Key names the form field carrying the file, Value the result field holding its
                // URL, matching the "filename" entry Save returns.
                return new KeyValuePair<string, string>("Filedata", "filename");
            }

            /// <summary>
            /// 文件地址或存储路径转为UpLoadFiles/下的物理路径，不在UpLoadFiles/下时返回null
            /// </summary>
            internal string GetPhysicalPath(string filePath)
            {
                // Query string and fragment are cut off first, so "/UpLoadFiles/image/a.jpg?v=1"
                // is handled as "/UpLoadFiles/image/a.jpg".
                filePath = (filePath ?? "").Split('?', '#')[0];
                if (filePath.StartsWith(rootUrl))
                {
                    filePath = filePath.Substring(rootUrl.Length);
                }
                filePath = filePath.TrimStart('/');
                // Only paths inside UpLoadFiles/ (case-insensitive) with no ".." are mapped;
                // anything else yields null, which Delete and Save report as error 1001.
                if (!filePath.StartsWith("UpLoadFiles/", StringComparison.OrdinalIgnoreCase) || filePath.Contains(".."))
                {
                    return null;
                }
                return FileHelper.MapPath("~/" + filePath);
            }

            public ResultModel Delete(string filePath)
            {
                ResultModel r = new ResultModel("LocalUpload");
                string path = GetPhysicalPath(filePath);
                if (path == null)
                {
                    return r.Set(false, 1001, "文件路径不正确！");
                }
                try
                {
                    // 文件已不存在也视为删除成功
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    return r.Set(true, 0, "删除成功！");
                }
                catch (Exception ex)
                {
                    // IO errors such as a locked file come back as 1002 with the exception message
                    // instead of being thrown.
                    return r.Set(false, 1002, "删除失败：" + ex.Message);
                }
            }

            public ResultModel<UploadTokenResult> GetUploaderToken(UploadType utype, string UUID, string outFilePath, string oldFileName)
            {
                // Always fails with 1003, so clients of this store must upload through the
                // server-side methods.
                return new ResultModel<UploadTokenResult>("LocalUpload").Set(false, 1003, "本地上传不支持前端直传，请在上传设置中开启服务器上传！");
            }

            public ResultModel JqueryUploaderUpload(UploadType utype, string outFilePath, string oldFileName, Stream postedStream)
            {
                return Save(outFilePath, postedStream);
            }

            public ResultModel KindeditorUpload(UploadType utype, string outFilePath, Stream postedStream)
            {
                return Save(outFilePath, postedStream);
            }

            private ResultModel Save(string outFilePath, Stream postedStream)
            {
                ResultModel r = new ResultModel("LocalUpload");
                string path = GetPhysicalPath(outFilePath);
                if (path == null)
                {
                    return r.Set(false, 1001, "文件路径不正确！");
                }
                try
                {
                    // Missing folders are created first; FileMode.Create then overwrites any file
                    // already at that path.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (FileStream fs = new FileStream(path, FileMode.Create))
                    {
                        // Copies from the stream's current position to its end; only the file
                        // stream is disposed here, postedStream stays with the caller.
                        postedStream.CopyTo(fs);
                    }
                    return r.Set(true, 0, "上传成功！", new MyDictionary<string, object>() { { "filename", GetFileUrl(outFilePath) } });
                }
                catch (Exception ex)
                {
                    return r.Set(false, 1002, "上传失败：" + ex.Message);
                }
            }

            public ResultModel KindeditorFileList(UploadType utype, string rootUrl, string path, string order)
            {
                ResultModel r = new ResultModel("LocalUpload");
                // Remote images share the image folder, so imageremote lists UpLoadFiles/image/.
                string dirName = (utype == UploadType.imageremote ? UploadType.image : utype).ToString();
                path = (path ?? "").Replace("\\", "/").TrimStart('/');
                // path must be empty or end in '/' and contain no ".."; "sub/" is accepted, while
                // "sub" or "../x/" return 1001.
                if (path.Contains("..") || (path != "" && !path.EndsWith("/")))
                {
                    return r.Set(false, 1001, "参数不正确！");
                }
                string dirPath = FileHelper.MapPath("~/UpLoadFiles/" + dirName + "/" + path);
                var fileList = new List<MyDictionary<string, object>>();
                var list = new List<MyDictionary<string, object>>();
                // A missing folder is not an error: success is returned with empty lists.
                if (Directory.Exists(dirPath))
                {
                    foreach (DirectoryInfo dir in new DirectoryInfo(dirPath).GetDirectories())
                    {
                        // Folders report whether they contain anything through has_file; their
                        // size, type and photo flag are fixed values.
                        fileList.Add(new MyDictionary<string, object>() { { "is_dir", true }, { "has_file", dir.GetFileSystemInfos().Length > 0 }, { "filesize", 0L }, { "is_photo", false }, { "filetype", "" }, { "filename", dir.Name }, { "datetime", dir.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss") } });
                    }
                    foreach (FileInfo file in new DirectoryInfo(dirPath).GetFiles())
                    {
                        string ext = file.Extension.ToLower();
                        fileList.Add(new MyDictionary<string, object>() { { "is_dir", false }, { "has_file", false }, { "filesize", file.Length }, { "is_photo", CheckExtCan(UploadType.image, ext) }, { "filetype", ext.TrimStart('.') }, { "filename", file.Name }, { "datetime", file.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss") } });
                    }
                    // UEditor 的列表：当前目录下的全部文件
                    foreach (FileInfo file in new DirectoryInfo(dirPath).GetFiles("*", SearchOption.AllDirectories).OrderByDescending(m => m.LastWriteTime))
                    {
                        // The UEditor list covers all subfolders, newest first; for an empty path,
                        // a file at image/sub/a.jpg under dirPath gives the rootUrl argument plus
                        // "UpLoadFiles/image/sub/a.jpg".
                        list.Add(new MyDictionary<string, object>() { { "url", rootUrl + "UpLoadFiles/" + dirName + "/" + path + file.FullName.Substring(dirPath.TrimEnd(Path.DirectorySeparatorChar).Length + 1).Replace(Path.DirectorySeparatorChar, '/') }, { "mtime", TimeHelper.DateTimeToMilliUtc(file.LastWriteTime) / 1000 } });
                    }
                }
                return r.Set(true, 0, "获取成功！", GetKindeditorList(rootUrl + "UpLoadFiles/" + dirName + "/", path, order, fileList, list));
            }

            public ResultModel GetFileList(long ossStorageMonitorId, string prefix, string marker, int limit = 1000)
            {
                ResultModel r = new ResultModel("LocalUpload");
                try
                {
                    prefix = (prefix ?? "").TrimStart('/');
                    marker = marker ?? "";
                    // limit is clamped to 1..1000; zero, negative or larger values become 1000.
                    limit = limit <= 0 || limit > 1000 ? 1000 : limit;
                    // Keys are paths relative to the site root with '/' separators, so they begin
                    // with "UpLoadFiles/" like stored paths.
                    string root = FileHelper.MapPath("~/").TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    string uploadDir = FileHelper.MapPath("~/UpLoadFiles");
                    // Keys are filtered and sorted ordinally after marker, so paging is stable;
                    // one entry beyond limit is taken only to tell whether more remain.
                    var files = (Directory.Exists(uploadDir) ? Directory.GetFiles(uploadDir, "*", SearchOption.AllDirectories) : new string[0])
                        .Select(m => new { key = m.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/'), path = m })
                        .Where(m => m.key.StartsWith(prefix) && string.CompareOrdinal(m.key, marker) > 0)
                        .OrderBy(m => m.key, StringComparer.Ordinal).Take(limit + 1).ToList();
                    var list = new List<OssStorage>();
                    foreach (var file in files.Take(limit))
                    {
                        FileInfo info = new FileInfo(file.path);
                        using (var md5 = System.Security.Cryptography.MD5.Create())
                        using (FileStream fs = info.OpenRead())
                        {
                            // Hash is the lower-case hex MD5 of the whole file; PutTime counts
                            // 100-nanosecond ticks since the Unix epoch, the unit the QiNiu
                            // listing divides by 10,000,000 to get seconds.
                            list.Add(new OssStorage()
                            {
                                Key = file.key,
                                Hash = BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "").ToLower(),
                                FileSize = info.Length,
                                MimeType = System.Web.MimeMapping.GetMimeMapping(info.Name),
                                PutTime = (info.LastWriteTimeUtc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks
                            });
                        }
                    }
                    // With limit 2 over keys a, b, c, this call returns a and b with marker "b";
                    // the next returns c with an empty marker.
                    return SaveFileList(ossStorageMonitorId, list, files.Count > limit ? list.Last().Key : "");
                }
                catch (Exception ex)
                {
                    return r.Set(false, 1002, "获取文件列表失败：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// KindEditor的文件列表格式（list为UEditor的列表格式）
        /// </summary>
        internal static MyDictionary<string, object> GetKindeditorList(string currentRoot, string path, string order, List<MyDictionary<string, object>> fileList, List<MyDictionary<string, object>> list)
        {
            string moveup = "";
            if (path != "")
            {
                string parent = path.TrimEnd('/');
                // Gives the parent folder with a trailing '/': "a/b/" gives "a/", and "a/" gives
                // "".
                moveup = parent.LastIndexOf('/') >= 0 ? parent.Substring(0, parent.LastIndexOf('/') + 1) : "";
            }
            // Folders always come first because true sorts after false in descending order; within
            // each group entries follow size, type or, by default, name.
            switch ((order ?? "").ToLower())
            {
                case "size": fileList = fileList.OrderByDescending(m => (bool)m["is_dir"]).ThenBy(m => Convert.ToInt64(m["filesize"])).ToList(); break;
                case "type": fileList = fileList.OrderByDescending(m => (bool)m["is_dir"]).ThenBy(m => (string)m["filetype"]).ToList(); break;
                default: fileList = fileList.OrderByDescending(m => (bool)m["is_dir"]).ThenBy(m => (string)m["filename"]).ToList(); break;
            }
            // One dictionary serves both editors: the first five entries form the KindEditor
            // reply, the last four the UEditor one.
            return new MyDictionary<string, object>()
            {
                { "moveup_dir_path", moveup },
                { "current_dir_path", path },
                { "current_url", currentRoot + path },
                { "total_count", fileList.Count },
                { "file_list", fileList },
                { "state", "SUCCESS" },
                { "list", list },
                { "start", 0 },
                { "total", list.Count }
            };
        }
    }
}
