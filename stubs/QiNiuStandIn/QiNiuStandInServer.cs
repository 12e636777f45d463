// Stand-in for the QiNiu (七牛) cloud object store, which cannot be reached here.
// A tiny HTTP server (HttpListener) that keeps objects in a folder ({root}/{bucket}/{key}) and answers the
// parts of QiNiu's HTTP interface that QiNiuUpload calls:
//   POST /                      form upload (token, key, file)   -> {"hash","key"}
//   POST /list?bucket=&prefix=&marker=&limit=&delimiter=          -> {"marker","commonPrefixes","items":[{key,hash,fsize,mimeType,putTime}]}
//   POST /delete/{urlsafe_base64(bucket:key)}                     -> 200, or 612 when missing
//   GET  /{bucket}/{key}        download (set FileUploadConfig.RootUrl to http://127.0.0.1:PORT/{bucket}/)
// When an access/secret key pair is given, upload tokens and QBox signatures are checked.
// Self-contained (System only): used in-process by tests, or built alone as a console program:
//   mcs -out:qiniu-standin.exe stubs/QiNiuStandIn/QiNiuStandInServer.cs && mono qiniu-standin.exe 9090 /tmp/qiniu [ak sk]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace QiNiuStandIn
{
    public class QiNiuStandInServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string root;
        private readonly string accessKey;
        private readonly string secretKey;

        public QiNiuStandInServer(int port, string folder, string accessKey = null, string secretKey = null)
        {
            root = Path.GetFullPath(folder);
            this.accessKey = accessKey;
            this.secretKey = secretKey;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            var server = new QiNiuStandInServer(args.Length > 0 ? int.Parse(args[0]) : 9090, args.Length > 1 ? args[1] : "qiniu-data",
                args.Length > 2 ? args[2] : null, args.Length > 3 ? args[3] : null);
            server.Start();
            Console.WriteLine("QiNiu stand-in listening on 127.0.0.1:" + (args.Length > 0 ? args[0] : "9090"));
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            Directory.CreateDirectory(root);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Handle(context));
                    }
                    catch (Exception)
                    {
                        // 停止时GetContext会抛出异常
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status = 200;
            string json = "{}";
            try
            {
                string path = request.Url.AbsolutePath;
                if (request.HttpMethod == "GET" && path.Length > 1 && path != "/list")
                {
                    string file = GetFile(Uri.UnescapeDataString(path.TrimStart('/')));
                    if (file != null && File.Exists(file))
                    {
                        byte[] data = File.ReadAllBytes(file);
                        context.Response.ContentType = GetMime(file);
                        context.Response.OutputStream.Write(data, 0, data.Length);
                        context.Response.Close();
                        return;
                    }
                    status = 404; json = "{\"error\":\"file not found\"}";
                }
                else if (request.HttpMethod == "POST" && path == "/")
                {
                    json = Upload(request, ref status);
                }
                else if (!CheckManage(request))
                {
                    status = 401; json = "{\"error\":\"bad token\"}";
                }
                else if (path == "/list")
                {
                    json = List(request.QueryString["bucket"], request.QueryString["prefix"] ?? "", request.QueryString["marker"] ?? "",
                        int.TryParse(request.QueryString["limit"], out int limit) && limit > 0 ? Math.Min(limit, 1000) : 1000, request.QueryString["delimiter"] ?? "");
                }
                else if (request.HttpMethod == "POST" && path.StartsWith("/delete/"))
                {
                    string entry = Encoding.UTF8.GetString(FromUrlSafeBase64(path.Substring("/delete/".Length)));
                    string file = GetFile(entry.Substring(0, Math.Max(entry.IndexOf(':'), 0)) + "/" + entry.Substring(entry.IndexOf(':') + 1));
                    if (file != null && File.Exists(file)) { File.Delete(file); }
                    else { status = 612; json = "{\"error\":\"no such file or directory\"}"; }
                }
                else
                {
                    status = 404; json = "{\"error\":\"unknown request\"}";
                }
            }
            catch (Exception ex)
            {
                status = 400; json = "{\"error\":" + Str(ex.Message) + "}";
            }
            byte[] body = Encoding.UTF8.GetBytes(json);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        #region 上传
        private string Upload(HttpListenerRequest request, ref int status)
        {
            byte[] data;
            using (MemoryStream ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                data = ms.ToArray();
            }
            Dictionary<string, byte[]> form = ParseMultipart(data, request.ContentType);
            string token = form.ContainsKey("token") ? Encoding.UTF8.GetString(form["token"]) : "";
            string[] parts = token.Split(':');
            // Unlike QiNiu, the put policy's deadline is never checked, so expired tokens are
            // accepted. With no secret key, any three-part token passes without a signature check.
            if (parts.Length != 3 || !form.ContainsKey("file") || (secretKey != null && (parts[0] != accessKey || Sign(parts[2]) != parts[1])))
            {
                status = 401;
                return "{\"error\":\"bad token or no file\"}";
            }
            // scope = bucket 或 bucket:key
            string scope = Regex.Match(Encoding.UTF8.GetString(FromUrlSafeBase64(parts[2])), "\"scope\"\\s*:\\s*\"([^\"]*)\"").Groups[1].Value;
            // Only the bucket part of the scope is used. QiNiu limits a bucket:key token to that
            // key and refuses to replace an existing key under a bucket-only scope. Here the form
            // key is taken as given and an existing file is overwritten.
            string bucket = scope.Split(':')[0];
            string key = form.ContainsKey("key") ? Encoding.UTF8.GetString(form["key"]) : ETag(form["file"]);
            string file = GetFile(bucket + "/" + key);
            if (file == null || bucket == "")
            {
                status = 400;
                return "{\"error\":\"bad key\"}";
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, form["file"]);
            return "{\"hash\":" + Str(ETag(form["file"])) + ",\"key\":" + Str(key) + "}";
        }

        private static Dictionary<string, byte[]> ParseMultipart(byte[] data, string contentType)
        {
            var form = new Dictionary<string, byte[]>();
            byte[] boundary = Encoding.ASCII.GetBytes("--" + Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)\"?").Groups[1].Value);
            int start = IndexOf(data, boundary, 0);
            while (start >= 0)
            {
                int headStart = start + boundary.Length + 2;
                int next = IndexOf(data, boundary, headStart);
                int headEnd = IndexOf(data, Encoding.ASCII.GetBytes("\r\n\r\n"), headStart);
                if (next < 0 || headEnd < 0 || headEnd > next)
                {
                    break;
                }
                string head = Encoding.UTF8.GetString(data, headStart, headEnd - headStart);
                string name = Regex.Match(head, "name=\"?([^\";\r\n]+)\"?").Groups[1].Value;
                int bodyStart = headEnd + 4;
                form[name] = data.Skip(bodyStart).Take(Math.Max(next - 2 - bodyStart, 0)).ToArray();
                start = next;
            }
            return form;
        }

        private static int IndexOf(byte[] data, byte[] find, int from)
        {
            for (int i = from; i <= data.Length - find.Length; i++)
            {
                int j = 0;
                while (j < find.Length && data[i + j] == find[j]) { j++; }
                if (j == find.Length) { return i; }
            }
            return -1;
        }
        #endregion

        #region 列表
        private string List(string bucket, string prefix, string marker, int limit, string delimiter)
        {
            string dir = GetFile(bucket ?? "");
            var keys = (dir != null && Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories) : new string[0])
                .Select(m => m.Substring(dir.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/'))
                .Where(m => m.StartsWith(prefix, StringComparison.Ordinal) && string.CompareOrdinal(m, marker) > 0)
                .OrderBy(m => m, StringComparer.Ordinal).ToList();
            var prefixes = new List<string>();
            if (delimiter != "")
            {
                prefixes = keys.Where(m => m.IndexOf(delimiter, prefix.Length, StringComparison.Ordinal) >= 0)
                    .Select(m => m.Substring(0, m.IndexOf(delimiter, prefix.Length, StringComparison.Ordinal) + delimiter.Length)).Distinct().ToList();
                keys = keys.Where(m => m.IndexOf(delimiter, prefix.Length, StringComparison.Ordinal) < 0).ToList();
            }
            var page = keys.Take(limit).ToList();
            var items = page.Select(key =>
            {
                FileInfo info = new FileInfo(Path.Combine(dir, key.Replace('/', Path.DirectorySeparatorChar)));
                // mimeType comes from a short extension table rather than from what was stored at
                // upload, as QiNiu does, so other types read as application/octet-stream.
                return "{\"key\":" + Str(key) + ",\"hash\":" + Str(ETag(File.ReadAllBytes(info.FullName))) + ",\"fsize\":" + info.Length
                    + ",\"mimeType\":" + Str(GetMime(key)) + ",\"putTime\":" + (info.LastWriteTimeUtc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks + ",\"type\":0}";
            });
            // The next marker is simply the last key of the page, not QiNiu's opaque token.
            // Passing it back unchanged works with both.
            return "{\"marker\":" + Str(keys.Count > limit ? page.Last() : "") + ",\"commonPrefixes\":[" + string.Join(",", prefixes.Select(Str)) + "],\"items\":[" + string.Join(",", items) + "]}";
        }
        #endregion

        #region 工具
        /// <summary>
        /// bucket/key 对应的文件，越出根目录时返回null
        /// </summary>
        private string GetFile(string bucketAndKey)
        {
            string file = Path.GetFullPath(Path.Combine(root, bucketAndKey.Replace('/', Path.DirectorySeparatorChar)));
            return file.StartsWith(root) && !bucketAndKey.Contains("..") ? file : null;
        }

        private bool CheckManage(HttpListenerRequest request)
        {
            string auth = request.Headers["Authorization"] ?? "";
            if (secretKey == null)
            {
                // With no secret key, any header beginning with QBox is accepted, unlike QiNiu,
                // which always verifies the signature.
                return auth.StartsWith("QBox ");
            }
            // The signature covers only the raw path and query plus a newline. QiNiu also signs a
            // form-urlencoded request body, so a client that signs such a body gets 401 here.
            return auth == "QBox " + accessKey + ":" + Sign(request.RawUrl + "\n");
        }

        private string Sign(string data)
        {
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(secretKey)))
            {
                return ToUrlSafeBase64(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
        }

        /// <summary>
        /// 七牛的etag：4MB分块的SHA1
        /// </summary>
        public static string ETag(byte[] data)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                const int block = 4 * 1024 * 1024;
                if (data.Length <= block)
                {
                    return ToUrlSafeBase64(new byte[] { 0x16 }.Concat(sha1.ComputeHash(data)).ToArray());
                }
                var all = new List<byte>();
                for (int i = 0; i < data.Length; i += block)
                {
                    all.AddRange(sha1.ComputeHash(data, i, Math.Min(block, data.Length - i)));
                }
                return ToUrlSafeBase64(new byte[] { 0x96 }.Concat(sha1.ComputeHash(all.ToArray())).ToArray());
            }
        }

        private static string ToUrlSafeBase64(byte[] data)
        {
            return Convert.ToBase64String(data).Replace('+', '-').Replace('/', '_');
        }

        private static byte[] FromUrlSafeBase64(string data)
        {
            data = data.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(data.PadRight(data.Length + (4 - data.Length % 4) % 4, '='));
        }

        private static string GetMime(string file)
        {
            switch (Path.GetExtension(file).ToLower())
            {
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".png": return "image/png";
                case ".gif": return "image/gif";
                case ".txt": return "text/plain";
                case ".pdf": return "application/pdf";
                case ".mp4": return "video/mp4";
                default: return "application/octet-stream";
            }
        }

        private static string Str(string value)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in value ?? "")
            {
                if (c == '"' || c == '\\') { sb.Append('\\').Append(c); }
                else if (c < ' ') { sb.AppendFormat("\\u{0:x4}", (int)c); }
                else { sb.Append(c); }
            }
            return sb.Append('"').ToString();
        }
        #endregion
    }
}
