/*
 * Static HTTP helpers: a UTF-8 default encoding, a factory for the request implementation, a list
 * of header names, and a joiner that appends query strings to URLs.
 */
using Lanravia.Http;
using System.Collections.Generic;
using System.Text;

namespace Lanravia
{
    /// <summary>
    /// HTTP请求帮助类
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// 默认编码
        /// </summary>
        public static Encoding DefaultEncoding { get; } = Encoding.UTF8;

        /// <summary>
        /// 获取HTTP请求实现(HttpClientUrl与普通Url都由HttpClientHelper处理)
        /// </summary>
        /// <param name="isHttpClient">是否使用HttpClient</param>
        public static IHttpHelper GetHttpHelper(bool isHttpClient)
        {
            return new HttpClientHelper();
        }

        /// <summary>
        /// http请求请求头黑名单(小写)，这些请求头加到HttpClient的默认请求头上
        /// </summary>
        public static List<string> RequestHeadersList()
        {
            // Builds a new list on each call, in lower case, so callers compare lowercased header
            // names against it.
            return new List<string> { "user-agent", "accept", "accept-charset", "accept-encoding", "accept-language", "keepalive", "connection", "referer" };
        }

        /// <summary>
        /// 把查询字符串拼接到地址上
        /// </summary>
        public static string CombineUrl(string url, string query)
        {
            url = url ?? "";
            // Leading ? and & are removed from the query. Example: ("a?x=1", "?y=2") gives
            // "a?x=1&y=2", and ("a?", "y=2") gives "a?y=2".
            query = (query ?? "").TrimStart('?', '&');
            if (string.IsNullOrEmpty(query))
            {
                return url;
            }
            if (!url.Contains("?"))
            {
                return url + "?" + query;
            }
            return url.EndsWith("?") || url.EndsWith("&") ? url + query : url + "&" + query;
        }
    }
}
