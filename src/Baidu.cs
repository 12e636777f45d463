/*
 * Sends URLs to a Baidu link-submission API and turns its JSON reply into a ResultModel. The six
 * public methods differ only in the endpoint path (/urls, /update or /del) and in whether they
 * send one link or a list. A list is joined into a newline-separated body. Every method goes
 * through DoPost, which posts the body as UTF-8 plain text, reads the reply into BaiduResult,
 * replaces its code with the HTTP status, and builds a message from the counts and any rejected
 * links. No exception escapes DoPost; any failure becomes a failed result that carries the
 * exception message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Net;
using Newtonsoft.Json;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 推送结果
    /// </summary>
    [Serializable]
    public class BaiduResult
    {
        /// <summary>
        /// 结果代码
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 成功添加数量
        /// </summary>
        public int success { get; set; }
        /// <summary>
        ///  当天剩余的可推送url条数
        /// </summary>
        public int remain { get; set; }
        /// <summary>
        /// 不是本站url, 由于不是本站url而未处理的url列表。仅当输出内容中有not_same_site字段时才返回该字段
        /// </summary>
        public string[] not_same_site { get; set; }
        ///<summary>
        /// 不合法的url, 不符合标准的url。仅当输出内容中有not_valid字段时才返回该字段
        /// </summary>
        public string[] not_valid { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string message { get; set; }
    }
    /// <summary>
    /// 百度推送
    /// </summary>
    public class BaiduUrlSubmit : IUrlSubmit
    {
        /// <summary>
        /// 模块名称
        /// </summary> 
        public string ModeName { get { return "百度"; } }
        /// <summary>
        /// 百度API,appSettings的BaiduUrlSubmitApiUrl可改
        /// </summary>
        private static string apiUrl = System.Configuration.ConfigurationManager.AppSettings["BaiduUrlSubmitApiUrl"] ?? "http://data.zz.baidu.com";

        /// <summary>
        /// 推送一条URL
        /// </summary>
        /// <param name="link"></param>
        /// <param name="site"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public ResultModel PushUrl(string link, string site, string token)
        {
            // site and token travel in the query string, and the single link is the whole POST
            // body, so one URL is sent without a trailing newline.
            var url = apiUrl + "/urls?site=" + site + "&token=" + token;
            return DoPost(link, site, token, url);
        }
        /// <summary>
        /// 推送多条URL
        /// </summary>
        /// <param name="links"></param>
        /// <param name="site"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public ResultModel PushUrl(List<string> links, string site, string token)
        {
            // Every link, the last one included, gets a trailing newline, so ["a","b"] becomes
            // "a\nb\n". An empty list gives an empty body, which is still posted. A null list
            // throws in the foreach, before DoPost's try, so that exception reaches the caller.
            var paramStr = "";
            foreach (var item in links)
            {
                paramStr += item + "\n";
            }
            var url = apiUrl + "/urls?site=" + site + "&token=" + token;
            return DoPost(paramStr, site, token, url);
        }
        /// <summary>
        /// 更新URL
        /// </summary>
        /// <param name="link"></param>
        /// <param name="site"></param> 
        /// <param name="token"></param>
        /// <returns></returns>
        public ResultModel UpdateUrl(string link, string site, string token)
        {
            // Same body as the single-link PushUrl, sent to the /update endpoint instead.
            var url = apiUrl + "/update?site=" + site + "&token=" + token;
            return DoPost(link, site, token, url);
        }
        /// <summary>
        /// 更新多条URL
        /// </summary>
        /// <param name="links"></param>
        /// <param name="site"></param> 
        /// <param name="token"></param>
        /// <returns></returns>
        public ResultModel UpdateUrl(List<string> links, string site, string token)
        {
            // Built exactly as in the list form of PushUrl; only the endpoint below differs.
            var paramStr = "";
            foreach (var item in links)
            {
                paramStr += item + "\n";
            }
            var url = apiUrl + "/update?site=" + site + "&token=" + token;
            return DoPost(paramStr, site, token, url);
        }
        /// <summary>
        /// 删除一条URL
        /// </summary>
        /// <param name="link"></param>
        /// <param name="site"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public ResultModel DeleteUrl(string link, string site, string token)
        {
            // Sent to the /del endpoint; the body is the single link.
            var url = apiUrl + "/del?site=" + site + "&token=" + token;
            return DoPost(link, site, token, url);
        }
        /// <summary>
        /// 删除多条URL
        /// </summary>
        /// <param name="links"></param>
        /// <param name="site"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public ResultModel DeleteUrl(List<string> links, string site, string token)
        {
            // Same newline-joined body as the other list methods, sent to /del.
            var paramStr = "";
            foreach (var item in links)
            {
                paramStr += item + "\n";
            }
            var url = apiUrl + "/del?site=" + site + "&token=" + token;
            return DoPost(paramStr, site, token, url);
        }

        /// <summary>
        /// Post方法
        /// </summary>
        /// <param name="link">数据对象</param>
        ///  /// <param name="site">登记的域名</param>
        ///  /// <param name="token">token值</param>
        /// <param name="url"> postURL数据</param>
        /// <returns></returns>
        private static ResultModel DoPost(string link, string site, string token, string url)
        {
            // Created before the try so the catch block can fill in the same object; each path
            // below calls Set on it before returning.
            var result = new ResultModel("BaiduUrlSubmit", 0, false);
            try
            {
                // ContentLength must be the UTF-8 byte count, not the character count, so the
                // bytes are computed once and used for both the length and the write.
                byte[] bytes = Encoding.UTF8.GetBytes(link);
                HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(url);
                webrequest.Method = "POST";
                webrequest.UserAgent = "curl/7.12.1";
                webrequest.ContentType = "text/plain";
                // This must name the same host as apiUrl, so it is taken from apiUrl.
                webrequest.Host = new Uri(apiUrl).Authority;
                webrequest.ContentLength = bytes.Length;
                // 150 * 1000 milliseconds is 150 seconds; a timeout surfaces as a WebException and
                // is handled by the catch below.
                webrequest.Timeout = 150 * 1000;
                using (Stream reqstream = webrequest.GetRequestStream())
                {
                    reqstream.Write(bytes, 0, bytes.Length);
                }
                BaiduResult baiduResult = new BaiduResult();
                // GetResponse throws WebException for error statuses such as 400 or 401, so those
                // replies go to the catch block with the exception message, not to the else
                // branch.
                using (HttpWebResponse webreponse = (HttpWebResponse)webrequest.GetResponse())
                {
                    using (StreamReader sr = new StreamReader(webreponse.GetResponseStream(), Encoding.UTF8))
                    {
                        string s = sr.ReadToEnd();
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(s)))
                        {
                            // JSON fields that are absent keep their defaults (0 or null), which
                            // the null checks below rely on.
                            baiduResult = JsonConvert.DeserializeObject<BaiduResult>(s);
                        }
                        // The HTTP status overwrites any code read from the JSON, so the branch
                        // below depends on the transport status alone. If deserialization returned
                        // null, this line throws and the catch reports it.
                        baiduResult.code = Convert.ToInt32(webreponse.StatusCode);

                    }
                }

                // Only exactly 200 counts as success; any other status that gets this far takes
                // the else branch.
                if (baiduResult.code == 200)
                {
                    var msg = string.Format("成功推送{0}条链接，当天还剩余{1}条可推送!", baiduResult.success, baiduResult.remain);
                    // Each rejected link list is appended after a heading, joined with <br />, so
                    // the message is built for HTML display.
                    if (baiduResult.not_same_site != null && baiduResult.not_same_site.Length > 0)
                    {
                        msg += "<br />以下非本站链接未处理:<br />" + string.Join("<br />", baiduResult.not_same_site);
                    }
                    if (baiduResult.not_valid != null && baiduResult.not_valid.Length > 0)
                    {
                        msg += "<br />以下不合法链接未处理:<br />" + string.Join("<br />", baiduResult.not_valid);
                    }
                    result.Set(true, 0, msg, null, false);
                    return result;
                }
                else
                {
                    // The text comes from the JSON message field; if that field is null,
                    // string.Format renders it as empty.
                    var msg = string.Format("推送错误:{0}!当天还剩余{1}条可推送!", baiduResult.message, baiduResult.remain);
                    if (baiduResult.not_same_site != null && baiduResult.not_same_site.Length > 0)
                    {
                        msg += "<br />以下非本站链接未处理:<br />" + string.Join("<br />", baiduResult.not_same_site);
                    }
                    if (baiduResult.not_valid != null && baiduResult.not_valid.Length > 0)
                    {
                        msg += "<br />以下不合法链接未处理:<br />" + string.Join("<br />", baiduResult.not_valid);
                    }
                    result.Set(false, 0, msg, null, false);
                    return result;
                }
            }
            catch (Exception e)
            {
                // Network, timeout, HTTP-error and JSON parse failures all end here, and only the
                // exception message is kept.
                result.Set(false, 0, e.Message, null, false);
                return result;
            }

        }

    }
}
