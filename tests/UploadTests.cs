/*
 * These tests cover uploads, downloads, editor endpoints and cloud-storage sync on the started
 * site. Config switches the upload mode between Local and QiNiu, and every test that changes it
 * switches back to Local in a finally block, because the setting is global. Files are sent as
 * multipart posts through Send and Form and then checked on disk under SiteDir, through the site's
 * own client, or straight from the store with Plain. Writing directly to the store, running job
 * tasks, extracting APK entries and the cache test all run inside the site's domain through
 * SiteDomain.Instance.Run. Monitor tests use a new GUID prefix each time, so runs never see each
 * other's objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lanravia.Tests
{
    /// <summary>
    /// Uploads and storage: the started site with Local, and with QiNiu against the stand-in store on 127.0.0.1:9090.
    /// </summary>
    public class UploadTests
    {
        /// <summary>
        /// Local uses "+" to name a nested type. Store is the prefix that QiNiu-mode uploads are
        /// expected to start with.
        /// </summary>
        private const string Local = "Lanravia.UploadHelper+LocalUpload", QiNiu = "Lanravia.QiNiuUpload", Store = "http://127.0.0.1:9090/b1/";
        /// <summary>
        /// Stored copies are compared against these bytes. The upload log is expected to record
        /// their size as 69.
        /// </summary>
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");
        /// <summary>
        /// Carries no site cookies and is used to read from and post to the store directly.
        /// </summary>
        private static readonly HttpClient Plain = new HttpClient();
        private static readonly string SiteDir = Environment.GetEnvironmentVariable("SITE_DIR") ?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        /// <summary>
        /// xUnit creates a new instance for each test, so each test logs in here. After the first
        /// time, Login returns at once.
        /// </summary>
        public UploadTests() { Site.Login(); }

        private static JObject Send(string path, HttpContent content)
        {
            // A path starting with "/" is sent as it is. Anything else is treated as an ApiManager
            // action, so "JqueryUploader" becomes "/api/admin/ApiManager/JqueryUploader".
            return JObject.Parse(Site.Client.PostAsync(path.StartsWith("/") ? path : "/api/admin/ApiManager/" + path, content).Result.Content.ReadAsStringAsync().Result);
        }

        private static MultipartFormDataContent Form(string field, string name, byte[] data, params string[] pairs)
        {
            // The file part takes the given field name and file name. pairs alternate name and
            // value and become extra text parts.
            var form = new MultipartFormDataContent { { new ByteArrayContent(data), field, name } };
            for (int i = 0; i < pairs.Length; i += 2) form.Add(new StringContent(pairs[i + 1]), pairs[i]);
            return form;
        }

        private static string UploadImage()
        {
            // Returns content.filename, which is a site-relative path under Local and starts with
            // Store under QiNiu.
            var answer = Send("JqueryUploader", Form("Filedata", "a.png", Png, "uploadtype", "image"));
            Assert.True((bool)answer["success"], (string)answer["showMessage"]);
            return (string)answer["content"]["filename"];
        }

        private static JObject Config(string mode, int imgSize = 2048, int downLoadLimit = 0)
        {
            // Only UploadMode, ImgSize and DownLoadLimitSize vary. Sizes are in KB: the default
            // ImgSize of 2048 shows up as an imageMaxSize of 2048 × 1024, and imgSize 1 refuses a
            // 2048-byte file.
            var form = new Dictionary<string, string> { { "UploadMode", mode }, { "StaticUploadMode", Local }, { "IsUseServerUpload", "true" }, { "StartLimitDownSize", "0" }, { "DownLoadLimitSize", downLoadLimit.ToString() }, { "ImgSize", imgSize.ToString() } };
            foreach (var size in new[] { "SqlSize", "IconSize", "RarSize", "FlashSize", "MediaSize", "FileSize", "FontFileSize", "ApkSize", "JarSize", "ExcelSize", "WordSize", "OtherSize" }) form[size] = "10240";
            foreach (var limit in new[] { "UserPhotoSize", "UserPhotoMonthLimit", "UserFileSize", "UserFileDayLimit", "UserFileMonthLimit", "UserEvaluateImageDayLimit", "UserEvaluateImageMonthLimit", "UserWorkorderImageDayLimit", "UserWorkorderImageMonthLimit", "UserWorkorderVideoDayLimit", "UserWorkorderVideoMonthLimit", "UserImageSizeLimit", "UserVideoSizeLimit" }) form[limit] = "0";
            return Site.Post("UploadConfig", form);
        }

        /// <summary>在站点代码里把文件直接存入七牛替代存储：arg = key|内容</summary>
        private static void PutToStore(string key, string text)
        {
            // The lambda runs in the site's domain and captures nothing, so key and text travel in
            // one argument split at "|". The key must therefore not contain "|".
            SiteDomain.Instance.Run(a => UploadHelper.GetInstance(QiNiu).KindeditorUpload(Enum.UploadType.file, a.Split('|')[0], new MemoryStream(Encoding.UTF8.GetBytes(a.Split('|')[1]))).success, key + "|" + text);
        }

        /// <summary>添加云存储任务并用 OssStorage_JobTask 同步到列表结束，返回任务ID</summary>
        private static string SyncMonitor(string prefix, int limit)
        {
            // RunStatus True marks the monitor as running, and Limit sets how many keys one pass
            // lists.
            var add = Site.Post("OssStorageMonitorAdd", new Dictionary<string, string> { { "UploadMode", QiNiu }, { "Title", prefix }, { "Prefix", "/" + prefix }, { "Marker", "" }, { "Limit", limit.ToString() }, { "MinSize", "0" }, { "MaxSize", "0" }, { "IntervalTime", "10" }, { "NextTime", "2020-01-01 00:00:00" }, { "IsDownload", "true" }, { "DownloadDir", "/OssDown/" }, { "RunStatus", "True" }, { "Status", "true" } });
            Assert.True((bool)add["success"], (string)add["showMessage"]);
            string id = Site.Db("select ID from ossstoragemonitor where Title=@p0", prefix);
            // Runs the job until RunStatus is no longer "True", at most five times. With Limit 2
            // and three objects, the first pass lists two keys and the second pass lists one and
            // stops.
            for (int i = 0; i < 5 && Site.Db("select RunStatus from ossstoragemonitor where ID=@p0", id) == "True"; i++)
                SiteDomain.Instance.Run(a => { BLL.OssStorageMonitorManager.RemoveCache(); return new OssStorage_JobTask().Execute(null).Value; });
            return id;
        }

        [Fact]
        public void UploadConfigSwitchesTheStorageModeAtOnce()
        {
            for (int i = 0; i < 10; i++) Assert.StartsWith("/UpLoadFiles/image/", UploadImage());
            try
            {
                Assert.True((bool)Config(QiNiu)["success"]);
                // 每个工作线程都读到新设置（不能是线程里旧数据上下文缓存的实体）
                for (int i = 0; i < 10; i++) Assert.StartsWith(Store, UploadImage());
                // The newest log row records the mode that was in effect.
                Assert.Equal(QiNiu, Site.Db("select UploadMode from uploadfilelog order by ID desc limit 1"));
            }
            finally { Config(Local); }
            Assert.StartsWith("/UpLoadFiles/image/", UploadImage());
        }

        [Fact]
        public void FileUploadConfigKeepsOneRowPerModeAndNeedsABucket()
        {
            // The QiNiu configuration page already shows bucket b1, the one this test posts.
            Assert.Contains("value=\"b1\"", Site.Get("/admin/Manager/FileUploadConfig?m=" + QiNiu).Content.ReadAsStringAsync().Result);
            var form = new Dictionary<string, string> { { "UploadMode", QiNiu }, { "BucketName", "b1" }, { "RootUrl", Store }, { "AccessKey", "standin" }, { "SecretKey", "standin" }, { "PointZone", "http://127.0.0.1:9090" } };
            Assert.True((bool)Site.Post("FileUploadConfig", form)["success"]);
            form["BucketName"] = "";
            // An empty BucketName is refused. Saving again keeps a single row for the mode instead
            // of adding one.
            Assert.False((bool)Site.Post("FileUploadConfig", form)["success"]);
            Assert.Equal("1", Site.Db("select count(*) from fileuploadconfig where UploadMode=@p0 and BucketName='b1'", QiNiu));
        }

        [Fact]
        public void JqueryUploaderSavesToTheFolderAndTheLog()
        {
            string url = UploadImage();
            // The file on disk matches byte for byte, and the log stores its size.
            Assert.Equal(Png, File.ReadAllBytes(Path.Combine(SiteDir, url.TrimStart('/'))));
            Assert.Equal("69", Site.Db("select Size from uploadfilelog where FilePath=@p0", url));
            // MyHttpHandles 送出上传目录里的文件，带文件的类型
            var served = Site.Get(url);
            // The upload folder is served with the file's own media type.
            Assert.Equal("image/png", served.Content.Headers.ContentType.MediaType);
            Assert.Equal(Png, served.Content.ReadAsByteArrayAsync().Result);
            var uploadify = Send("JqueryUploadify?webId=1", Form("Filedata", "b.png", Png, "uploadtype", "image"));
            Assert.True((bool)uploadify["success"], (string)uploadify["showMessage"]);
        }

        [Fact]
        public void ExtensionSizeAndTypeRulesRefuseTheFile()
        {
            // A .txt name sent as an image answers 1011. A post with no uploadtype answers 1010. A
            // file over ImgSize answers 1012.
            Assert.Equal(1011, (int)Send("JqueryUploader", Form("Filedata", "a.txt", Png, "uploadtype", "image"))["errorNum"]);
            Assert.Equal(1010, (int)Send("JqueryUploader", Form("Filedata", "a.png", Png))["errorNum"]);
            try
            {
                Config(Local, imgSize: 1);
                Assert.Equal(1012, (int)Send("JqueryUploader", Form("Filedata", "big.png", new byte[2048], "uploadtype", "image"))["errorNum"]);
            }
            finally { Config(Local); }
            // None of the refused files may leave a log row.
            Assert.Equal("0", Site.Db("select count(*) from uploadfilelog where OldFileName in ('a.txt','big.png')"));
        }

        [Fact]
        public void DownloadHandlerLimitsSpeedAndResumesRanges()
        {
            string url = UploadImage();
            try
            {
                Config(Local, downLoadLimit: 10000);
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                // A range from byte 10 with no end must give 206 and the bytes from index 10 to
                // the end.
                request.Headers.Range = new System.Net.Http.Headers.RangeHeaderValue(10, null);
                var answer = Site.Client.SendAsync(request).Result;
                Assert.Equal(206, (int)answer.StatusCode);
                Assert.Equal(Png.Skip(10).ToArray(), answer.Content.ReadAsByteArrayAsync().Result);
            }
            finally { Config(Local); }
            // GetByteArrayAsync throws on a non-success status, so a missing file must be answered
            // with success and an empty body.
            Assert.Empty(Site.Client.GetByteArrayAsync("/UpLoadFiles/image/none.png").Result);
        }

        [Fact]
        public void DownloadFromTheFirstByteNamesItsRange()
        {
            string url = UploadImage();
            try
            {
                Config(Local, downLoadLimit: 10000);
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                request.Headers.Range = new System.Net.Http.Headers.RangeHeaderValue(0, null);
                var answer = Site.Client.SendAsync(request).Result;
                Assert.Equal(206, (int)answer.StatusCode);
                // A range from byte 0 of a 69-byte file ends at index 68, so the header reads
                // "bytes 0-68/69".
                Assert.Equal("bytes 0-68/69", answer.Content.Headers.ContentRange?.ToString());
            }
            finally { Config(Local); }
        }

        [Fact]
        public void KindeditorUploadsAndListsTheFolder()
        {
            var up = Send("Kindeditor_UploadJSON?webId=1&dir=image", Form("imgFile", "k.png", Png));
            Assert.Equal(0, (int)up["content"]["error"]);
            // Splitting "/UpLoadFiles/image/<folder>/<name>" at "/" gives an empty first element,
            // so index 3 is the folder below image.
            string url = (string)up["content"]["url"], day = url.Split('/')[3];
            var list = JObject.Parse(Site.Get("/api/admin/ApiManager/Kindeditor_FileManager?webId=1&dir=image&order=size&path=" + day + "/").Content.ReadAsStringAsync().Result);
            Assert.Contains(Path.GetFileName(url), list["content"]["file_list"].Select(m => (string)m["filename"]));
            // A path that climbs out of the image folder is refused with 1001.
            Assert.Equal(1001, (int)JObject.Parse(Site.Get("/api/admin/ApiManager/Kindeditor_FileManager?webId=1&dir=image&path=../").Content.ReadAsStringAsync().Result)["errorNum"]);
        }

        [Fact]
        public void UEditorAnswersEveryAction()
        {
            const string U = "/Scripts/js/UEditor/config?action=";
            Func<string, JObject> get = action => JObject.Parse(Site.Get(U + action).Content.ReadAsStringAsync().Result);
            // The default ImgSize of 2048 KB is reported in bytes.
            Assert.Equal(2048 * 1024, (long)get("config")["content"]["imageMaxSize"]);
            string image = (string)Send(U + "uploadimage", Form("upfile", "u.png", Png))["content"]["url"];
            // A scrawl arrives as base64 text in an ordinary form field and must be saved decoded.
            var scrawl = Send(U + "uploadscrawl", new FormUrlEncodedContent(new Dictionary<string, string> { { "upfile", Convert.ToBase64String(Png) } }));
            Assert.Equal(Png, File.ReadAllBytes(Path.Combine(SiteDir, ((string)scrawl["content"]["url"]).TrimStart('/'))));
            // An .mp4 upload goes into the media folder.
            Assert.Contains("/UpLoadFiles/media/", (string)Send(U + "uploadvideo", Form("upfile", "v.mp4", Png))["content"]["url"]);
            string file = (string)Send(U + "uploadfile", Form("upfile", "f.txt", Png))["content"]["url"];
            Assert.Contains(image, get("listimage")["content"]["list"].Select(m => (string)m["url"]));
            Assert.Contains(file, get("listfile")["content"]["list"].Select(m => (string)m["url"]));
            // catchimage fetches the absolute URL of the image uploaded above. Its first list item
            // must report SUCCESS.
            var caught = Send(U + "catchimage", new FormUrlEncodedContent(new Dictionary<string, string> { { "source", Site.Url + image } }));
            Assert.Equal("SUCCESS", (string)caught["content"]["list"][0]["state"]);
            // An unknown action answers 1010.
            Assert.Equal(1010, (int)get("none")["errorNum"]);
        }

        [Fact]
        public void RemoteFileAndUploadTokenGoToQiNiu()
        {
            string url = UploadImage();
            const string token = "{\"uploadtype\":\"image\",\"files\":[{\"UUID\":\"u1\",\"name\":\"t.png\",\"size\":69}]}";
            // Under Local the token request answers 1003.
            Assert.Equal(1003, (int)Send("GetUploadToken?webId=1", new StringContent(token, Encoding.UTF8, "application/json"))["errorNum"]);
            // 本站地址：只读取上传目录里的文件
            var own = Site.Post("JqueryUploaderRemote", new Dictionary<string, string> { { "uploadtype", "image" }, { "remotefile", url } });
            Assert.Equal(Png, File.ReadAllBytes(Path.Combine(SiteDir, ((string)own["content"]["filename"]).TrimStart('/'))));
            // Remote paths outside the upload folder are refused, including one that reaches
            // App_Data through "..".
            foreach (var path in new[] { "/App_Data/Default.sql", "/UpLoadFiles/../App_Data/Default.sql" })
                Assert.Equal(1001, (int)Site.Post("JqueryUploaderRemote", new Dictionary<string, string> { { "uploadtype", "sql" }, { "remotefile", path } })["errorNum"]);
            try
            {
                Config(QiNiu);
                // Under QiNiu an absolute site URL is fetched and stored, and the returned
                // filename is a store URL that Plain can read.
                var remote = Site.Post("JqueryUploaderRemote", new Dictionary<string, string> { { "uploadtype", "image" }, { "remotefile", Site.Url + url } });
                Assert.Equal(Png, Plain.GetByteArrayAsync((string)remote["content"]["filename"]).Result);
                // A port that does not answer makes the remote fetch fail with 1001.
                Assert.Equal(1001, (int)Site.Post("JqueryUploaderRemote", new Dictionary<string, string> { { "uploadtype", "image" }, { "remotefile", "http://127.0.0.1:9/x.png" } })["errorNum"]);
                // 前端直传：用拿到的 token 把文件传到存储
                var direct = Send("GetUploadToken?webId=1", new StringContent(token, Encoding.UTF8, "application/json"))["content"][0];
                // The file part is named by the returned fileName and carries the token and key
                // from formData. It is posted to uploadUrl without going through the site.
                var form = Form((string)direct["fileName"], "t.png", Png, "token", (string)direct["formData"]["token"], "key", (string)direct["formData"]["key"]);
                Assert.True(Plain.PostAsync((string)direct["uploadUrl"], form).Result.IsSuccessStatusCode);
                Assert.Equal(Png, Plain.GetByteArrayAsync((string)direct["fileUrl"]).Result);
            }
            finally { Config(Local); }
        }

        [Fact]
        public void UploadLogListsDeletesAndMovesFiles()
        {
            string a = UploadImage(), b = UploadImage();
            // Filtering the log by a single FilePath must give a total of exactly 1.
            var list = Site.Post("UploadFileLogList", new Dictionary<string, string> { { "page", "1" }, { "rp", "10" }, { "FilePath", a } });
            Assert.Equal(1, (int)list["content"]["total"]);
            // DeleteLog removes only the log row and keeps the file. Delete, used next, removes
            // both.
            Assert.True((bool)Site.Post("UploadFileLogDeleteLog", new Dictionary<string, string> { { "id", Site.Db("select ID from uploadfilelog where FilePath=@p0", b) } })["success"]);
            Assert.True(File.Exists(Path.Combine(SiteDir, b.TrimStart('/'))));
            Assert.True((bool)Site.Post("UploadFileLogDelete", new Dictionary<string, string> { { "id", Site.Db("select ID from uploadfilelog where FilePath=@p0", a) } })["success"]);
            Assert.False(File.Exists(Path.Combine(SiteDir, a.TrimStart('/'))));
            Assert.Equal("0", Site.Db("select count(*) from uploadfilelog where FilePath in (@p0,@p1)", a, b));
            // 转存：站点 Logo 从本地移到当前的七牛存储
            Site.Db("update webinfo set Logo=@p0 where ID=1", b);
            try
            {
                Config(QiNiu);
                // The change action takes no form. It moves the Logo file into the current QiNiu
                // store and rewrites Logo as the store URL.
                Assert.True((bool)Site.Post("UploadFileLogChange", new Dictionary<string, string>())["success"]);
                string logo = Site.Db("select Logo from webinfo where ID=1");
                Assert.Equal(Png, Plain.GetByteArrayAsync(logo).Result);
                // 编辑页显示新的 Logo（站点信息缓存已清除）
                Assert.Contains(logo, Site.Get("/admin/Manager/WebInfoEdit").Content.ReadAsStringAsync().Result);
            }
            finally { Config(Local); Site.Db("update webinfo set Logo='' where ID=1"); }
        }

        [Fact]
        public void ApkHelperExtractsAnEntryFromAFileOrAStream()
        {
            // 用 aapt 打一个 apk：清单和一个比读缓冲大的 raw 资源
            string dir = Path.Combine(Path.GetTempPath(), "apk-" + Guid.NewGuid().ToString("N")), apk = Path.Combine(dir, "t.apk");
            // 10000 random bytes give the raw resource a length larger than the read buffer.
            var data = new byte[10000];
            new Random().NextBytes(data);
            Directory.CreateDirectory(Path.Combine(dir, "res", "raw"));
            File.WriteAllText(Path.Combine(dir, "AndroidManifest.xml"), "<manifest package=\"com.example.t\"><application/></manifest>");
            File.WriteAllBytes(Path.Combine(dir, "res", "raw", "t.bin"), data);
            // aapt must be on the PATH. The test waits for it to exit before reading the APK.
            System.Diagnostics.Process.Start("aapt", $"package -M {dir}/AndroidManifest.xml -S {dir}/res -F {apk}").WaitForExit();
            // 从文件、从流存到新的目录；取文件流
            var got = (byte[][])SiteDomain.Instance.Run(a =>
            {
                // A unique folder under ~/UpLoadFiles/apk/. The "p" and "s" prefixes keep the path
                // and stream results apart, and each call's return value is appended to its prefix
                // to find the saved file.
                string folder = "~/UpLoadFiles/apk/" + Guid.NewGuid().ToString("N") + "/", fromStream;
                var copy = new MemoryStream();
                string fromPath = ApkHelper.ExtportFileAndSave(a, "res/raw/t.bin", folder + "p");
                using (var fs = File.OpenRead(a)) fromStream = ApkHelper.ExtportFileAndSave(fs, "res/raw/t.bin", folder + "s");
                using (var fs = File.OpenRead(a)) ApkHelper.ExtportFileStream(fs, "res/raw/t.bin").CopyTo(copy);
                return new[] { File.ReadAllBytes(FileHelper.MapPath(folder + "p" + fromPath)), File.ReadAllBytes(FileHelper.MapPath(folder + "s" + fromStream)), copy.ToArray() };
            }, apk);
            // The file, the stream and the returned entry stream must all give back the original
            // bytes.
            Assert.All(got, bytes => Assert.Equal(data, bytes));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CacheRemoveStartSurvivesOtherThreadsRemoving()
        {
            // 每次保存都按前缀清缓存（云存储任务、上传设置…）；别的线程同时删除缓存项时不能出错
            Assert.Equal(0, SiteDomain.Instance.Run(a =>
            {
                bool stop = false; int errors = 0;
                // The writer sets Z_i and removes the key 25 ahead modulo 50, so at i=3 it sets
                // Z_3 and removes Z_28. Entries disappear while RemoveStart walks the cache.
                var writer = new System.Threading.Thread(() => { for (int i = 0; !stop; i++) { CacheHelper.Set("Z_" + i % 50, i); CacheHelper.Remove("Z_" + (i + 25) % 50); } });
                writer.Start();
                for (int n = 0; n < 2000; n++)
                {
                    for (int i = 0; i < 5; i++) CacheHelper.Set("P_" + i, i);
                    // Each round stores five P_ keys and removes them by prefix. Only
                    // NullReferenceException is counted, and the test expects 0 after 2000 rounds.
                    try { CacheHelper.RemoveStart("P_"); } catch (NullReferenceException) { errors++; }
                }
                stop = true; writer.Join();
                return errors;
            }));
        }

        [Fact]
        public void OssMonitorsAddListEditDelete()
        {
            string prefix = "utest/" + Guid.NewGuid().ToString("N") + "/";
            string id = SyncMonitor(prefix, 10);
            Assert.Contains(prefix, Site.Post("OssStorageMonitorList", new Dictionary<string, string> { { "page", "1" }, { "rp", "50" } })["content"].ToString());
            Assert.Equal(200, (int)Site.Get("/admin/Manager/OssStorageMonitorEdit?id=" + id).StatusCode);
            // The edit lowers Limit to 7 and stops both downloading and running.
            var edit = Site.Post("OssStorageMonitorEdit", new Dictionary<string, string> { { "id", id }, { "UploadMode", QiNiu }, { "Title", prefix }, { "Prefix", "/" + prefix }, { "Marker", "" }, { "Limit", "7" }, { "MinSize", "0" }, { "MaxSize", "0" }, { "IntervalTime", "10" }, { "NextTime", "2020-01-01 00:00:00" }, { "IsDownload", "false" }, { "DownloadDir", "/OssDown/" }, { "RunStatus", "False" }, { "Status", "true" } });
            Assert.True((bool)edit["success"], (string)edit["showMessage"]);
            Assert.Equal("7", Site.Db("select `Limit` from ossstoragemonitor where ID=@p0", id));
            var delete = Site.Post("OssStorageMonitorDelete", new Dictionary<string, string> { { "id", id } });
            Assert.True((bool)delete["success"], (string)delete["showMessage"]);
            Assert.Equal("0", Site.Db("select count(*) from ossstoragemonitor where ID=@p0", id));
        }

        [Fact]
        public void OssStorageJobPagesTheStandInListingIntoTheInventory()
        {
            string prefix = "utest/" + Guid.NewGuid().ToString("N") + "/";
            // Each object's text is its own name.
            foreach (var name in new[] { "a.txt", "b.txt", "c.txt" }) PutToStore(prefix + name, name);
            // With Limit 2 the three keys take two passes. The Marker then goes back to "" once
            // the last page has been read.
            string id = SyncMonitor(prefix, 2);
            Assert.Equal("3", Site.Db("select count(*) from ossstorage where OssStorageMonitorId=@p0", id));
            Assert.Equal("", Site.Db("select Marker from ossstoragemonitor where ID=@p0", id));
            Func<string, string> row = name => Site.Db("select ID from ossstorage where `Key`=@p0", prefix + name);
            // DownloadPath is DownloadDir followed by the key's file name without the prefix.
            Assert.Equal("/OssDown/b.txt", Site.Db("select DownloadPath from ossstorage where ID=@p0", row("b.txt")));
            Assert.Contains(prefix + "a.txt", Site.Post("OssStorageList", new Dictionary<string, string> { { "page", "1" }, { "rp", "50" } })["content"].ToString());
            Assert.Equal(200, (int)Site.Get("/admin/Manager/OssStorageEdit?id=" + row("a.txt")).StatusCode);
            var edit = Site.Post("OssStorageEdit", new Dictionary<string, string> { { "id", row("a.txt") }, { "OssStorageMonitorId", id }, { "Key", prefix + "a.txt" }, { "Hash", "h1" }, { "MimeType", "text/plain" }, { "FileSize", "5" }, { "PutTime", "0" }, { "IsDownload", "true" }, { "DownloadPath", "/OssDown/a.txt" } });
            Assert.True((bool)edit["success"], (string)edit["showMessage"]);
            Assert.Equal("h1", Site.Db("select Hash from ossstorage where ID=@p0", row("a.txt")));
            Assert.True((bool)Site.Post("OssStorageIsDownload", new Dictionary<string, string> { { "id", row("a.txt") }, { "status", "false" } })["success"]);
            Assert.Equal("False", Site.Db("select IsDownload from ossstorage where ID=@p0", row("a.txt")));
            // HasDownload marks the row as downloaded.
            Assert.True((bool)Site.Post("OssStorageHasDownload", new Dictionary<string, string> { { "id", row("a.txt") } })["success"]);
            // 删除文件：存储里的对象一并删除；删除记录：对象留在存储
            Assert.True((bool)Site.Post("OssStorageDelete", new Dictionary<string, string> { { "id", row("b.txt") } })["success"]);
            Assert.Equal(404, (int)Plain.GetAsync(Store + prefix + "b.txt").Result.StatusCode);
            Assert.True((bool)Site.Post("OssStorageDeleteList", new Dictionary<string, string> { { "id", row("c.txt") } })["success"]);
            Assert.Equal(200, (int)Plain.GetAsync(Store + prefix + "c.txt").Result.StatusCode);
            // Only a.txt's row remains, because both deletes removed their rows.
            Assert.Equal("1", Site.Db("select count(*) from ossstorage where OssStorageMonitorId=@p0", id));
            Site.Post("OssStorageMonitorDelete", new Dictionary<string, string> { { "id", id } });
        }

        [Fact]
        public void BanRulesDriveTheWarnDeleteAndDownloadTasks()
        {
            string prefix = "utest/" + Guid.NewGuid().ToString("N") + "/";
            // The content of bad.txt is the prefix, which is unique to this run, so the later
            // count by Hash matches no other row.
            PutToStore(prefix + "bad.txt", prefix);
            PutToStore(prefix + "good.txt", "good");
            string id = SyncMonitor(prefix, 10);
            string hash = Site.Db("select Hash from ossstorage where `Key`=@p0", prefix + "bad.txt");
            // A rule by Hash value that only warns.
            Assert.True((bool)Site.Post("OssBanStorageInfoAdd", new Dictionary<string, string> { { "BanType", "Hash值" }, { "Hash", hash }, { "IsAutoDelete", "False" } })["success"]);
            Assert.Contains(hash, Site.Post("OssBanStorageInfoList", new Dictionary<string, string> { { "page", "1" }, { "rp", "50" } })["content"].ToString());
            string ban = Site.Db("select ID from ossbanstorageinfo where Hash=@p0", hash);
            // Clears both caches, then creates Lanravia.<task> from the Lanravia assembly and runs
            // it. The result compares as text of the form "[flag, message]".
            Func<string, object> run = task => SiteDomain.Instance.Run(a => { BLL.OssBanStorageInfoManager.RemoveCache(); BLL.OssStorageMonitorManager.RemoveCache(); return ((IMySubmitJob)Activator.CreateInstance(Type.GetType("Lanravia." + a + ", Lanravia"))).Execute(null).ToString(); }, task);
            Assert.Equal("[False, 发现告警文件]", run("OssStorageWarn_JobTask"));
            // 仅警告的规则不删除
            Assert.Equal("[True, 未发现告警文件]", run("OssStorageDelete_JobTask"));
            Assert.True((bool)Site.Post("OssBanStorageInfoEdit", new Dictionary<string, string> { { "id", ban }, { "BanType", "Hash值" }, { "Hash", hash }, { "IsAutoDelete", "True" } })["success"]);
            // With IsAutoDelete on, the delete task finds the file, removes the object from the
            // store and removes every row with that hash.
            Assert.Equal("[False, 发现告警文件]", run("OssStorageDelete_JobTask"));
            Assert.Equal(404, (int)Plain.GetAsync(Store + prefix + "bad.txt").Result.StatusCode);
            Assert.Equal("0", Site.Db("select count(*) from ossstorage where Hash=@p0", hash));
            // The download task saves good.txt into the monitor's DownloadDir and sets
            // HasDownloadStatus to 1.
            run("OssStorageDownload_JobTask");
            string good = Site.Db("select ID from ossstorage where `Key`=@p0", prefix + "good.txt");
            Assert.Equal("1", Site.Db("select HasDownloadStatus from ossstorage where ID=@p0", good));
            // The path is mapped inside the site's domain, where the downloaded file was written.
            Assert.Equal("good", SiteDomain.Instance.Run(a => File.ReadAllText(FileHelper.WwwrootMapPath("~/OssDown/good.txt"))));
            Assert.True((bool)Site.Post("OssBanStorageInfoDelete", new Dictionary<string, string> { { "id", ban } })["success"]);
            Site.Post("OssStorageMonitorDelete", new Dictionary<string, string> { { "id", id } });
        }
    }
}
