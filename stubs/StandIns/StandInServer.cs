// Stand-in for the outside services the site talks to, for runs and tests on a machine without internet.
// It listens on 127.0.0.1 only:
//  - SMTP (default port 2525): accepts any login, stores each accepted message as <folder>/mail/*.eml
//    (stands in for the mail server of the EmailParamConfig row);
//  - HTTP (default port 18080), three services on one port:
//    "/?Action=..."             Aliyun SMS RPC API (dysmsapi.aliyuncs.com): SendSms, AddSmsTemplate, ModifySmsTemplate,
//                               DeleteSmsTemplate, QuerySmsTemplate; checks the RPC signature when a secret is given;
//                               sent SMS go to <folder>/sms/*.json, templates to <folder>/sms/templates.json;
//    "/api/trans/vip/translate" Baidu general translation API (fanyi-api.baidu.com): answers "[to] text" per line;
//                               checks sign = MD5(appid+q+salt+secret) when a secret is given;
//    "/urls" "/update" "/del"   Baidu URL push API (data.zz.baidu.com): counts the pushed lines, appends them to
//                               <folder>/push/<action>.txt and answers {"remain","success","not_same_site","not_valid"}.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace StandIns
{
    public class StandInServer : IDisposable
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
        private readonly object locker = new object();
        private TcpListener smtpListener;
        private TcpListener httpListener;
        private Dictionary<string, Dictionary<string, object>> templates = new Dictionary<string, Dictionary<string, object>>();
        private int pushedToday = 0;

        /// <summary>存放邮件/短信/推送记录的目录</summary>
        public string Folder { get; private set; }
        /// <summary>SMTP端口(0为随机,Start后为实际端口)</summary>
        public int SmtpPort { get; private set; }
        /// <summary>HTTP端口(0为随机,Start后为实际端口)</summary>
        public int HttpPort { get; private set; }
        /// <summary>不为空时校验短信签名与翻译sign所用的密钥</summary>
        public string Secret { get; private set; }
        /// <summary>URL推送的每日配额</summary>
        public int PushQuota { get; set; } = 10000;

        public string MailFolder { get { return Path.Combine(Folder, "mail"); } }
        public string SmsFolder { get { return Path.Combine(Folder, "sms"); } }
        public string PushFolder { get { return Path.Combine(Folder, "push"); } }

        public StandInServer(string folder, int smtpPort = 2525, int httpPort = 18080, string secret = null)
        {
            Folder = Path.GetFullPath(folder);
            SmtpPort = smtpPort;
            HttpPort = httpPort;
            Secret = string.IsNullOrEmpty(secret) ? null : secret;
        }

        public void Start()
        {
            Directory.CreateDirectory(MailFolder);
            Directory.CreateDirectory(SmsFolder);
            Directory.CreateDirectory(PushFolder);
            var templateFile = Path.Combine(SmsFolder, "templates.json");
            if (File.Exists(templateFile))
            {
                templates = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(File.ReadAllText(templateFile)) ?? templates;
            }
            smtpListener = new TcpListener(IPAddress.Loopback, SmtpPort);
            smtpListener.Start();
            SmtpPort = ((IPEndPoint)smtpListener.LocalEndpoint).Port;
            httpListener = new TcpListener(IPAddress.Loopback, HttpPort);
            httpListener.Start();
            HttpPort = ((IPEndPoint)httpListener.LocalEndpoint).Port;
            StartAccept(smtpListener, HandleSmtp);
            StartAccept(httpListener, HandleHttp);
        }

        public void Dispose()
        {
            smtpListener?.Stop();
            httpListener?.Stop();
        }

        private static void StartAccept(TcpListener listener, Action<TcpClient> handler)
        {
            var thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try { using (client) handler(client); }
                        catch (Exception ex) { Console.Error.WriteLine("StandIns: " + ex.Message); }
                    });
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        #region SMTP
        private void HandleSmtp(TcpClient client)
        {
            var stream = client.GetStream();
            stream.ReadTimeout = 60 * 1000;
            var reader = new StreamReader(stream, Latin1);
            var writer = new StreamWriter(stream, Latin1) { NewLine = "\r\n", AutoFlush = true };
            writer.WriteLine("220 127.0.0.1 StandIns ESMTP");
            string from = "";
            var rcpt = new List<string>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var verb = (line.Length >= 4 ? line.Substring(0, 4) : line).ToUpperInvariant();
                if (verb == "EHLO")
                {
                    writer.WriteLine("250-127.0.0.1");
                    writer.WriteLine("250-AUTH LOGIN PLAIN");
                    writer.WriteLine("250-8BITMIME");
                    writer.WriteLine("250 OK");
                }
                else if (verb == "HELO") writer.WriteLine("250 127.0.0.1");
                else if (verb == "AUTH")
                {
                    var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    var mech = parts.Length > 1 ? parts[1].ToUpperInvariant() : "";
                    // Unlike a real SMTP server, the username and password lines are read and
                    // thrown away, so any credentials get 235; the PLAIN branch below likewise
                    // accepts whatever it is sent.
                    if (mech == "LOGIN")
                    {
                        if (parts.Length < 3)
                        {
                            writer.WriteLine("334 VXNlcm5hbWU6");
                            reader.ReadLine();
                        }
                        writer.WriteLine("334 UGFzc3dvcmQ6");
                        reader.ReadLine();
                        writer.WriteLine("235 2.7.0 Authentication successful");
                    }
                    else if (mech == "PLAIN")
                    {
                        if (parts.Length < 3)
                        {
                            writer.WriteLine("334 ");
                            reader.ReadLine();
                        }
                        writer.WriteLine("235 2.7.0 Authentication successful");
                    }
                    else writer.WriteLine("504 5.5.4 Unrecognized authentication type");
                }
                else if (verb == "MAIL")
                {
                    from = AddressOf(line);
                    rcpt.Clear();
                    writer.WriteLine("250 2.1.0 OK");
                }
                else if (verb == "RCPT")
                {
                    rcpt.Add(AddressOf(line));
                    writer.WriteLine("250 2.1.5 OK");
                }
                else if (verb == "DATA")
                {
                    if (rcpt.Count == 0)
                    {
                        writer.WriteLine("503 5.5.1 RCPT first");
                        continue;
                    }
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    var message = new StringBuilder();
                    message.Append("X-StandIn-MailFrom: " + from + "\r\n");
                    message.Append("X-StandIn-RcptTo: " + string.Join(", ", rcpt) + "\r\n");
                    while ((line = reader.ReadLine()) != null && line != ".")
                    {
                        message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                    }
                    var file = Path.Combine(MailFolder, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N") + ".eml");
                    File.WriteAllBytes(file, Latin1.GetBytes(message.ToString()));
                    Console.WriteLine("StandIns: mail from " + from + " to " + string.Join(", ", rcpt) + " -> " + file);
                    rcpt.Clear();
                    writer.WriteLine("250 2.0.0 OK queued");
                }
                else if (verb == "RSET")
                {
                    rcpt.Clear();
                    writer.WriteLine("250 2.0.0 OK");
                }
                else if (verb == "NOOP") writer.WriteLine("250 2.0.0 OK");
                else if (verb == "QUIT")
                {
                    writer.WriteLine("221 2.0.0 Bye");
                    return;
                }
                else if (verb == "STAR") writer.WriteLine("454 4.7.0 TLS not available");
                else writer.WriteLine("502 5.5.2 Command not recognized");
            }
        }

        private static string AddressOf(string line)
        {
            var start = line.IndexOf('<');
            var end = line.IndexOf('>');
            if (start >= 0 && end > start) return line.Substring(start + 1, end - start - 1);
            var colon = line.IndexOf(':');
            return colon >= 0 ? line.Substring(colon + 1).Trim() : "";
        }
        #endregion

        #region HTTP
        private void HandleHttp(TcpClient client)
        {
            var stream = client.GetStream();
            stream.ReadTimeout = 60 * 1000;
            var head = new List<byte>();
            while (head.Count < 4 || !(head[head.Count - 4] == '\r' && head[head.Count - 3] == '\n' && head[head.Count - 2] == '\r' && head[head.Count - 1] == '\n'))
            {
                var b = stream.ReadByte();
                if (b < 0) return;
                head.Add((byte)b);
            }
            var lines = Latin1.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var first = lines[0].Split(' ');
            var method = first[0].ToUpperInvariant();
            var target = first.Length > 1 ? first[1] : "/";
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var h in lines.Skip(1))
            {
                var i = h.IndexOf(':');
                if (i > 0) headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
            }
            string value;
            if (headers.TryGetValue("Expect", out value) && value.ToLowerInvariant().Contains("100-continue"))
            {
                var cont = Latin1.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
            }
            var length = headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0;
            var body = new byte[length];
            var read = 0;
            while (read < length)
            {
                var n = stream.Read(body, read, length - read);
                if (n <= 0) break;
                read += n;
            }
            var q = target.IndexOf('?');
            var path = q >= 0 ? target.Substring(0, q) : target;
            var query = ParseForm(q >= 0 ? target.Substring(q + 1) : "");
            var form = headers.TryGetValue("Content-Type", out value) && value.StartsWith("application/x-www-form-urlencoded") ? ParseForm(Encoding.UTF8.GetString(body, 0, read)) : new Dictionary<string, string>();
            var all = new Dictionary<string, string>(query);
            foreach (var item in form) all[item.Key] = item.Value;

            int status;
            object answer;
            if (path == "/" && all.ContainsKey("Action")) answer = Sms(method, all, out status);
            else if (path == "/api/trans/vip/translate") answer = Translate(all, out status);
            else if (path == "/urls" || path == "/update" || path == "/del") answer = Push(path.Substring(1), query, Encoding.UTF8.GetString(body, 0, read), out status);
            else
            {
                status = 404;
                answer = new { error = 404, message = "not found" };
            }
            var json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            var response = Latin1.GetBytes("HTTP/1.1 " + status + " " + (status == 200 ? "OK" : status == 404 ? "Not Found" : status == 401 ? "Unauthorized" : "Bad Request")
                + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + json.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(response, 0, response.Length);
            stream.Write(json, 0, json.Length);
            stream.Flush();
        }

        private static Dictionary<string, string> ParseForm(string text)
        {
            var result = new Dictionary<string, string>();
            foreach (var pair in text.Split('&'))
            {
                if (pair.Length == 0) continue;
                var i = pair.IndexOf('=');
                var key = Uri.UnescapeDataString((i >= 0 ? pair.Substring(0, i) : pair).Replace('+', ' '));
                result[key] = i >= 0 ? Uri.UnescapeDataString(pair.Substring(i + 1).Replace('+', ' ')) : "";
            }
            return result;
        }
        #endregion

        #region 阿里云短信
        /// <summary>
        /// 阿里云RPC签名(SignatureVersion 1.0, HMAC-SHA1)
        /// </summary>
        public static string AliyunSign(string method, IDictionary<string, string> parameters, string secret)
        {
            var canonical = string.Join("&", parameters.Where(m => m.Key != "Signature").OrderBy(m => m.Key, StringComparer.Ordinal)
                .Select(m => Uri.EscapeDataString(m.Key) + "=" + Uri.EscapeDataString(m.Value)));
            var stringToSign = method + "&" + Uri.EscapeDataString("/") + "&" + Uri.EscapeDataString(canonical);
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(secret + "&")))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(stringToSign)));
            }
        }

        private object Sms(string method, Dictionary<string, string> p, out int status)
        {
            status = 400;
            var requestId = Guid.NewGuid().ToString().ToUpperInvariant();
            foreach (var key in new[] { "AccessKeyId", "Signature", "SignatureNonce", "Timestamp", "Version" })
            {
                if (!p.ContainsKey(key) || p[key] == "") return new { Code = "MissingParameter", Message = key + " is mandatory for this action.", RequestId = requestId };
            }
            // Unlike the Aliyun API, which always checks the signature, a server started without a
            // secret accepts any Signature value. Timestamp and SignatureNonce only have to be
            // non-empty and are never checked for age or reuse. AccessKeyId is not matched to any
            // account.
            if (Secret != null && AliyunSign(method, p, Secret) != p["Signature"])
            {
                return new { Code = "SignatureDoesNotMatch", Message = "Specified signature is not matched with our calculation.", RequestId = requestId };
            }
            status = 200;
            string code;
            p.TryGetValue("TemplateCode", out code);
            lock (locker)
            {
                switch (p["Action"])
                {
                    case "SendSms":
                        // Only a non-empty TemplateCode is required here. Unlike Aliyun, the code
                        // need not name a stored template, and SignName and TemplateParam are not
                        // checked at all, so a message is recorded for any code and phone string.
                        if (string.IsNullOrEmpty(code)) return new { Code = "isv.SMS_TEMPLATE_ILLEGAL", Message = "模板不合法", RequestId = requestId };
                        if (string.IsNullOrEmpty(Get(p, "PhoneNumbers"))) return new { Code = "isv.MOBILE_NUMBER_ILLEGAL", Message = "非法手机号", RequestId = requestId };
                        var bizId = DateTime.Now.Ticks.ToString();
                        File.WriteAllText(Path.Combine(SmsFolder, "sent-" + bizId + ".json"), JsonConvert.SerializeObject(p.Where(m => m.Key != "Signature").ToDictionary(m => m.Key, m => m.Value), Formatting.Indented));
                        Console.WriteLine("StandIns: sms " + code + " to " + Get(p, "PhoneNumbers"));
                        return new { Code = "OK", Message = "OK", RequestId = requestId, BizId = bizId };
                    case "AddSmsTemplate":
                        if (string.IsNullOrEmpty(Get(p, "TemplateName")) || string.IsNullOrEmpty(Get(p, "TemplateContent")))
                            return new { Code = "isv.PARAMTER_ILLEGAL", Message = "参数异常", RequestId = requestId };
                        code = "SMS_" + (100000001 + templates.Count + DateTime.Now.Millisecond * 1000);
                        while (templates.ContainsKey(code)) code = "SMS_" + (int.Parse(code.Substring(4)) + 1);
                        templates[code] = new Dictionary<string, object>
                        {
                            ["TemplateCode"] = code,
                            ["TemplateType"] = int.Parse(Get(p, "TemplateType") ?? "0"),
                            ["TemplateName"] = Get(p, "TemplateName"),
                            ["TemplateContent"] = Get(p, "TemplateContent"),
                            ["Remark"] = Get(p, "Remark") ?? "",
                            ["CreateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            // 替身直接审核通过
                            ["TemplateStatus"] = 1,
                            ["Reason"] = "",
                        };
                        SaveTemplates();
                        return new { Code = "OK", Message = "OK", RequestId = requestId, TemplateCode = code };
                    case "ModifySmsTemplate":
                        if (code == null || !templates.ContainsKey(code)) return new { Code = "isv.SMS_TEMPLATE_ILLEGAL", Message = "模板不存在", RequestId = requestId };
                        templates[code]["TemplateType"] = int.Parse(Get(p, "TemplateType") ?? "0");
                        templates[code]["TemplateName"] = Get(p, "TemplateName") ?? "";
                        templates[code]["TemplateContent"] = Get(p, "TemplateContent") ?? "";
                        templates[code]["Remark"] = Get(p, "Remark") ?? "";
                        SaveTemplates();
                        return new { Code = "OK", Message = "OK", RequestId = requestId, TemplateCode = code };
                    case "DeleteSmsTemplate":
                        if (code == null || !templates.Remove(code)) return new { Code = "isv.SMS_TEMPLATE_ILLEGAL", Message = "模板不存在", RequestId = requestId };
                        SaveTemplates();
                        return new { Code = "OK", Message = "OK", RequestId = requestId, TemplateCode = code };
                    case "QuerySmsTemplate":
                        if (code == null || !templates.ContainsKey(code)) return new { Code = "isv.SMS_TEMPLATE_ILLEGAL", Message = "模板不存在", RequestId = requestId };
                        var answer = new Dictionary<string, object>(templates[code]) { ["Code"] = "OK", ["Message"] = "OK", ["RequestId"] = requestId };
                        return answer;
                    default:
                        status = 404;
                        return new { Code = "InvalidAction.NotFound", Message = "Specified api is not found, please check your url and method.", RequestId = requestId };
                }
            }
        }

        private static string Get(Dictionary<string, string> p, string key)
        {
            string value;
            return p.TryGetValue(key, out value) ? value : null;
        }

        private void SaveTemplates()
        {
            File.WriteAllText(Path.Combine(SmsFolder, "templates.json"), JsonConvert.SerializeObject(templates, Formatting.Indented));
        }
        #endregion

        #region 百度翻译
        private object Translate(Dictionary<string, string> p, out int status)
        {
            status = 200;
            string q = Get(p, "q"), from = Get(p, "from"), to = Get(p, "to"), appid = Get(p, "appid"), salt = Get(p, "salt"), sign = Get(p, "sign");
            if (string.IsNullOrEmpty(q) || string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to)) return new { error_code = "54000", error_msg = "PARAM_FROM_TO_OR_Q_EMPTY" };
            if (string.IsNullOrEmpty(appid) || string.IsNullOrEmpty(salt) || string.IsNullOrEmpty(sign)) return new { error_code = "52003", error_msg = "UNAUTHORIZED USER" };
            if (Secret != null)
            {
                using (var md5 = MD5.Create())
                {
                    var expected = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(appid + q + salt + Secret)).Select(b => b.ToString("x2")));
                    if (expected != sign.ToLowerInvariant()) return new { error_code = "54001", error_msg = "Invalid Sign" };
                }
            }
            var result = q.Split('\n').Select(m => new { src = m, dst = "[" + to + "] " + m }).ToList();
            // Unlike the Baidu API, no language detection is done: from=auto is always reported as
            // zh, whatever the text. The appid is not checked against any account.
            return new { from = from == "auto" ? "zh" : from, to = to, trans_result = result };
        }
        #endregion

        #region 百度推送
        private object Push(string action, Dictionary<string, string> query, string body, out int status)
        {
            var site = Get(query, "site") ?? "";
            // Only the presence of token is checked. Unlike Baidu, whose token is tied to a site,
            // any non-empty token is accepted for any site.
            if (string.IsNullOrEmpty(Get(query, "token")))
            {
                status = 401;
                return new { error = 401, message = "token is not valid" };
            }
            if (site == "")
            {
                status = 400;
                return new { error = 400, message = "site init fail" };
            }
            var lines = body.Split('\n').Select(m => m.Trim()).Where(m => m != "").ToList();
            if (lines.Count == 0)
            {
                status = 400;
                return new { error = 400, message = "empty content" };
            }
            var siteHost = (site.Contains("://") ? new Uri(site).Host : site.Split('/')[0]).ToLowerInvariant();
            var notValid = new List<string>();
            var notSameSite = new List<string>();
            var accepted = new List<string>();
            foreach (var line in lines)
            {
                Uri uri;
                if (!Uri.TryCreate(line, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https")) notValid.Add(line);
                else if (uri.Host.ToLowerInvariant() != siteHost) notSameSite.Add(line);
                else accepted.Add(line);
            }
            lock (locker)
            {
                if (pushedToday + accepted.Count > PushQuota)
                {
                    status = 400;
                    return new { error = 400, message = "over quota" };
                }
                pushedToday += accepted.Count;
                File.AppendAllLines(Path.Combine(PushFolder, action + ".txt"), accepted);
            }
            Console.WriteLine("StandIns: push " + action + " " + accepted.Count + " url(s) for " + site);
            status = 200;
            return new { remain = PushQuota - pushedToday, success = accepted.Count, not_same_site = notSameSite, not_valid = notValid };
        }
        #endregion
    }
}
