/*
 * Stores uploads in a QiNiu bucket, or a service at a configured address, over plain HTTP calls.
 * Init must run first: it loads the cached settings and may point all three endpoints at one host.
 * Uploads either post the stream from the server through Save or give the browser a signed token
 * for a direct post to upHost; delete and list use signed management requests through PostManage.
 * Public URLs are RootUrl plus the object key, and GetKey turns such a URL back into a key.
 * Network calls block until the response arrives.
 */
using Lanravia.Enum;
using Lanravia.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace Lanravia
{
    /// <summary>
    /// 七牛云存储上传：通过七牛的HTTP接口（上传、list、delete）
    /// 上传参数设置：BucketName 存储空间，RootUrl 空间绑定的域名，AccessKey/SecretKey，
    /// PointZone 为http(s)地址时作为接口地址（如本机的替代存储 http://127.0.0.1:9090），否则使用七牛默认地址
    /// </summary>
    public class QiNiuUpload : IFileUpload
    {
        /// <summary>
        /// Bucket, keys, root URL and endpoint come from here; Init replaces it with the cached
        /// copy.
        /// </summary>
        private FileUploadConfig config = new FileUploadConfig();
        /// <summary>
        /// Default endpoints for upload, delete and listing; Init replaces all three when PointZone
        /// holds an http(s) address.
        /// </summary>
        private string upHost = "https://up.qiniup.com";
        private string rsHost = "https://rs.qiniu.com";
        private string rsfHost = "https://rsf.qiniu.com";
        /// <summary>
        /// One HttpClient shared by all instances so connections are reused.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        public void Init()
        {
            config = FileUploadConfigManager.GetModelByCache(typeof(QiNiuUpload).FullName);
            // Trailing '/' is removed so paths such as "/delete/..." join cleanly; a value not
            // starting with "http" keeps the defaults.
            string host = (config.PointZone ?? "").Trim().TrimEnd('/');
            if (host.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                upHost = rsHost = rsfHost = host;
            }
        }

        public string GetRootUrl()
        {
            // Computed on each call: blank RootUrl gives "/", otherwise exactly one trailing
            // slash.
            return string.IsNullOrWhiteSpace(config.RootUrl) ? "/" : config.RootUrl.TrimEnd('/') + "/";
        }

        public string GetFileUrl(string outFilePath)
        {
            return GetRootUrl() + (outFilePath ?? "").TrimStart('/');
        }

        public KeyValuePair<string, string> GetValueName()
        {
            return new KeyValuePair<string, string>("file", "key");
        }

        #region 签名
        private static string UrlSafeBase64(byte[] data)
        {
            // Only '+' and '/' are replaced; '=' padding is kept.
            return Convert.ToBase64String(data).Replace('+', '-').Replace('/', '_');
        }

        private string Sign(string data)
        {
            // HMAC-SHA1 of the UTF-8 data keyed with SecretKey; the result is AccessKey, a colon
            // and the url-safe Base64 digest.
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(config.SecretKey ?? "")))
            {
                return config.AccessKey + ":" + UrlSafeBase64(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
        }

        /// <summary>
        /// 上传凭证，一小时有效
        /// </summary>
        private string GetUpToken(string key)
        {
            // Current Unix time in seconds plus 3600, so a token issued now stops working an hour
            // later.
            long deadline = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600;
            // The policy names bucket and exact key as scope; the token is the signature, ':' and
            // this encoded policy.
            string policy = UrlSafeBase64(Encoding.UTF8.GetBytes(JsonHelper.ToJsonString(new { scope = config.BucketName + ":" + key, deadline })));
            return Sign(policy) + ":" + policy;
        }

        /// <summary>
        /// 管理接口（list/delete），QBox签名
        /// </summary>
        private HttpResponseMessage PostManage(string host, string pathAndQuery)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, host + pathAndQuery);
            // The signed string is the path with query plus a newline, with nothing after because
            // the body is empty.
            request.Headers.TryAddWithoutValidation("Authorization", "QBox " + Sign(pathAndQuery + "\n"));
            request.Content = new StringContent("", Encoding.UTF8, "application/x-www-form-urlencoded");
            return client.SendAsync(request).GetAwaiter().GetResult();
        }

        private string GetKey(string filePath)
        {
            filePath = filePath ?? "";
            // With RootUrl "/", "/UpLoadFiles/a.jpg" gives "UpLoadFiles/a.jpg"; other values only
            // lose leading slashes.
            return (filePath.StartsWith(GetRootUrl()) ? filePath.Substring(GetRootUrl().Length) : filePath).TrimStart('/');
        }
        #endregion

        public ResultModel Delete(string filePath)
        {
            ResultModel r = new ResultModel("QiNiuUpload");
            try
            {
                // The object is named as bucket:key, url-safe Base64 encoded into the path.
                HttpResponseMessage response = PostManage(rsHost, "/delete/" + UrlSafeBase64(Encoding.UTF8.GetBytes(config.BucketName + ":" + GetKey(filePath))));
                // 612：文件不存在，视为已删除
                if (response.IsSuccessStatusCode || (int)response.StatusCode == 612)
                {
                    return r.Set(true, 0, "删除成功！");
                }
                // Any other status returns 1002 with the response body as message.
                return r.Set(false, 1002, "删除失败：" + response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }
            catch (Exception ex)
            {
                return r.Set(false, 1002, "删除失败：" + ex.Message);
            }
        }

        public ResultModel<UploadHelper.UploadTokenResult> GetUploaderToken(UploadType utype, string UUID, string outFilePath, string oldFileName)
        {
            // The key is both the token's scope and the name the browser must post.
            string key = outFilePath.TrimStart('/');
            var result = new UploadHelper.UploadTokenResult()
            {
                UUID = UUID,
                uploadUrl = upHost,
                fileName = GetValueName().Key,
                resultName = GetValueName().Value,
                filePath = key,
                fileUrl = GetFileUrl(key)
            };
            // The browser posts these fields with the file to uploadUrl; fileName and resultName
            // tell it which form and result fields to use.
            result.formData.Add("token", GetUpToken(key));
            result.formData.Add("key", key);
            return new ResultModel<UploadHelper.UploadTokenResult>("QiNiuUpload").Set(true, 0, "获取成功！", result);
        }

        public ResultModel JqueryUploaderUpload(UploadType utype, string outFilePath, string oldFileName, Stream postedStream)
        {
            return Save(outFilePath, oldFileName, postedStream);
        }

        public ResultModel KindeditorUpload(UploadType utype, string outFilePath, Stream postedStream)
        {
            // The editor gives no original name, so the last segment of outFilePath names the file
            // part.
            return Save(outFilePath, Path.GetFileName(outFilePath), postedStream);
        }

        /// <summary>
        /// 表单上传：token、key、file
        /// </summary>
        private ResultModel Save(string outFilePath, string fileName, Stream postedStream)
        {
            ResultModel r = new ResultModel("QiNiuUpload");
            // The same key is signed into the token and sent as a form field, so the object is
            // stored under it.
            string key = outFilePath.TrimStart('/');
            try
            {
                using (MultipartFormDataContent form = new MultipartFormDataContent())
                {
                    form.Add(new StringContent(GetUpToken(key)), "token");
                    form.Add(new StringContent(key), "key");
                    form.Add(new StreamContent(postedStream), "file", string.IsNullOrWhiteSpace(fileName) ? "file" : fileName);
                    HttpResponseMessage response = client.PostAsync(upHost, form).GetAwaiter().GetResult();
                    string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                    {
                        return r.Set(false, 1002, "上传失败：" + body);
                    }
                    // The key echoed in the JSON reply builds the URL, falling back to the
                    // requested key when absent.
                    return r.Set(true, 0, "上传成功！", new MyDictionary<string, object>() { { "filename", GetFileUrl((string)JObject.Parse(body)["key"] ?? key) } });
                }
            }
            catch (Exception ex)
            {
                return r.Set(false, 1002, "上传失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 列出一页文件（七牛 list 接口）
        /// </summary>
        private JObject List(string prefix, string marker, int limit, string delimiter)
        {
            // All parameters are escaped and always sent; an empty marker starts at the beginning
            // and an empty delimiter lists every key under the prefix.
            string query = "/list?bucket=" + Uri.EscapeDataString(config.BucketName ?? "") + "&prefix=" + Uri.EscapeDataString(prefix ?? "")
                + "&marker=" + Uri.EscapeDataString(marker ?? "") + "&limit=" + limit + "&delimiter=" + Uri.EscapeDataString(delimiter ?? "");
            HttpResponseMessage response = PostManage(rsfHost, query);
            string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
            {
                // A failed call throws with the response body as message; the callers catch it and
                // report 1002.
                throw new Exception(body);
            }
            return JObject.Parse(body);
        }

        public ResultModel KindeditorFileList(UploadType utype, string rootUrl, string path, string order)
        {
            ResultModel r = new ResultModel("QiNiuUpload");
            string dirName = (utype == UploadType.imageremote ? UploadType.image : utype).ToString();
            path = (path ?? "").Replace("\\", "/").TrimStart('/');
            // Same path rule as the local store: empty or ending in '/', with no "..".
            if (path.Contains("..") || (path != "" && !path.EndsWith("/")))
            {
                return r.Set(false, 1001, "参数不正确！");
            }
            string prefix = "UpLoadFiles/" + dirName + "/" + path;
            try
            {
                var fileList = new List<MyDictionary<string, object>>();
                var list = new List<MyDictionary<string, object>>();
                // One request with delimiter "/" returns the direct files as items and subfolders
                // as commonPrefixes, up to 1000 entries.
                JObject page = List(prefix, "", 1000, "/");
                foreach (var dir in (page["commonPrefixes"] as JArray) ?? new JArray())
                {
                    // Under prefix "UpLoadFiles/image/", "UpLoadFiles/image/sub/" becomes "sub";
                    // has_file is assumed true and no date is known.
                    fileList.Add(new MyDictionary<string, object>() { { "is_dir", true }, { "has_file", true }, { "filesize", 0L }, { "is_photo", false }, { "filetype", "" }, { "filename", ((string)dir).Substring(prefix.Length).TrimEnd('/') }, { "datetime", "" } });
                }
                foreach (var item in (page["items"] as JArray) ?? new JArray())
                {
                    string key = (string)item["key"];
                    string ext = UploadHelper.GetFileExts(key);
                    // putTime is divided by 10,000,000, turning 100-nanosecond ticks into seconds
                    // before the date conversion.
                    string time = TimeHelper.UtcToDateTime((long)item["putTime"] / 10000000).ToString("yyyy-MM-dd HH:mm:ss");
                    // filename is the key relative to the current folder.
                    fileList.Add(new MyDictionary<string, object>() { { "is_dir", false }, { "has_file", false }, { "filesize", (long)item["fsize"] }, { "is_photo", UploadHelper.CheckExtCan(UploadType.image, ext) }, { "filetype", ext.TrimStart('.') }, { "filename", key.Substring(prefix.Length) }, { "datetime", time } });
                }
                // UEditor 的列表：当前目录下的全部文件
                foreach (var item in (List(prefix, "", 1000, "")["items"] as JArray) ?? new JArray())
                {
                    // A second request without delimiter lists every key below the folder for
                    // UEditor; url is rootUrl plus the full key.
                    list.Add(new MyDictionary<string, object>() { { "url", rootUrl + (string)item["key"] }, { "mtime", (long)item["putTime"] / 10000000 } });
                }
                return r.Set(true, 0, "获取成功！", UploadHelper.GetKindeditorList(rootUrl + "UpLoadFiles/" + dirName + "/", path, order, fileList, list));
            }
            catch (Exception ex)
            {
                return r.Set(false, 1002, "获取文件列表失败：" + ex.Message);
            }
        }

        public ResultModel GetFileList(long ossStorageMonitorId, string prefix, string marker, int limit = 1000)
        {
            ResultModel r = new ResultModel("QiNiuUpload");
            try
            {
                // The caller's marker and a limit clamped to 1..1000 go straight to the list call,
                // without delimiter so subfolders are included.
                JObject page = List((prefix ?? "").TrimStart('/'), marker, limit <= 0 || limit > 1000 ? 1000 : limit, "");
                var list = new List<OssStorage>();
                foreach (var item in (page["items"] as JArray) ?? new JArray())
                {
                    // Values are stored as the service reports them, putTime without conversion.
                    list.Add(new OssStorage()
                    {
                        Key = (string)item["key"],
                        Hash = (string)item["hash"],
                        FileSize = (long)item["fsize"],
                        MimeType = (string)item["mimeType"],
                        PutTime = (long)item["putTime"]
                    });
                }
                // The marker from the reply is passed on as the next page start, or "" when
                // absent.
                return UploadHelper.SaveFileList(ossStorageMonitorId, list, (string)page["marker"] ?? "");
            }
            catch (Exception ex)
            {
                // An error from the list call means nothing is saved for this page.
                return r.Set(false, 1002, "获取文件列表失败：" + ex.Message);
            }
        }
    }
}
