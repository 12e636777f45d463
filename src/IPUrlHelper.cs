/*
 * Reports facts about the current request (client address, path, full and raw URL, host, referrer)
 * and rewrites URL query strings. GetIP prefers the X-Forwarded-For header and picks the first
 * entry in it that is not on a listed private prefix. Without that header it falls back to the
 * connection address. IsIPAddress is the final gate, turning anything else into the loopback
 * address. The SetRequest extensions drop existing pairs for the names being set and append the
 * new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;

namespace Lanravia
{
    /// <summary>
    /// HTTP操作与处理类
    /// </summary>
    public static class IPUrlHelper
    {
        #region Ip地址相关
        /// <summary>
        /// 获得用户的真实IP地址
        /// </summary>
        /// <returns></returns>
        public static string GetIP()
        {
            string result = string.Empty;
            if (HttpContext.Current != null)
            {
                result = HttpContext.Current.Request.Headers["X-Forwarded-For"];

                if (!string.IsNullOrWhiteSpace(result))
                {
                    // A header value with no dot, such as an IPv6 address, is discarded here and
                    // later replaced by the loopback address.
                    if (result.IndexOf(".") == -1)
                        result = "";
                    else if (result.IndexOf(",") != -1)
                    {
                        result = result.Replace(" ", "").Replace("'", "");
                        string[] temparyip = result.Split(",;".ToCharArray());
                        for (int i = 0; i < temparyip.Length; i++)
                        {
                            if (IsIPAddress(temparyip[i]) && temparyip[i].Substring(0, 3) != "10." && temparyip[i].Substring(0, 7) != "192.168" && temparyip[i].Substring(0, 7) != "172.16.")
                            {
                                return temparyip[i];    //找到不是内网的地址
                            }
                        }
                    }
                }
                else
                {
                    // Used only when the forwarding header is missing or blank.
                    result = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                }
                
                // If no list entry qualified, result still holds the whole cleaned list, which
                // fails this check and becomes the loopback address; a single forwarded entry
                // without commas is checked here as well.
                if (!IsIPAddress(result))
                    result = "127.0.0.1";
            }                

            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            return "127.0.0.1";
        }

        /// <summary>
        /// 是否是IP地址
        /// </summary>
        /// <param name="str1">待验证的字符串</param>
        /// <returns>true或false</returns>
        private static bool IsIPAddress(string str1)
        {
            if (str1 == null || str1 == string.Empty || str1.Length < 7 || str1.Length > 15) return false;

            string regformat = @"^\d{1,3}[\.]\d{1,3}[\.]\d{1,3}[\.]\d{1,3}$";

            Regex regex = new Regex(regformat, RegexOptions.IgnoreCase);
            return regex.IsMatch(str1);
        }
        #endregion

        #region 路径相关
        /// <summary>
        /// 获取当前请求的路径
        /// </summary>
        /// <returns>请求的路径</returns>
        public static string GetCurrentPage()
        {
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.Path;
            }
            return "";
        }

        /// <summary>
        /// 获取当前请求的完整URL
        /// </summary>
        /// <returns>当前请求的完整URL</returns>
        public static string GetUrl()
        {
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.Url.ToString();
            }
            return "";
        }
        /// <summary>
        /// 获取当前请求的原始URL(包含Query)
        /// </summary>
        /// <returns>当前请求的原始URL</returns>
        public static string GetUrlWithParam()
        {
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.RawUrl ?? "";
            }
            return "";
        }

        /// <summary>
        /// 获取当前请求的主机头（如www.cnblogs.com:8080）
        /// </summary>
        /// <returns>当前请求的主机头</returns>
        public static String GetAuthorityUrl()
        {
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.Url.Authority;
            }
            return "";
        }

        /// <summary>
        /// 获取上次请求的URL
        /// </summary>
        /// <returns>上次请求的URL</returns>
        public static string GetLastUrl()
        {
            if (HttpContext.Current != null)
            {
                // A request without a referrer gives "".
                return (System.Web.HttpContext.Current.Request.UrlReferrer?.ToString() ?? "").Trim();
            }
            return "";
        }

        /// <summary>
        /// 添加URL参数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string SetRequest(this string url, bool isWhere,string name, object value)
        {
            // A false isWhere returns the url as it came, so a pair can be added conditionally
            // inside a chain of calls.
            if (isWhere)
            {
                return url.SetRequest(name, value);
            }
            return url;
        }

        /// <summary>
        /// 添加url参数
        /// </summary>
        /// <param name="url"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string SetRequest(this string url, string name, object value)
        {
            if (url == null)
            {
                url = "";
            }
            if (name == null)
            {
                name = "";
            }

            // Everything after the first '?' is rebuilt. Pairs whose trimmed key equals name are
            // dropped, while other pairs and items without exactly one '=' are kept with a
            // trailing '&'. Then name=value is appended unencoded. For "/list?page=2&size=10" with
            // ("page", 3) the result is "/list?size=10&page=3".
            if (url.IndexOf('?') > -1)
            {

                string newUrl = url.Remove(url.IndexOf('?')) + "?";

                foreach (string item in url.Replace(newUrl, "").Split('&'))
                {
                    if (item.Trim() != "")
                    {
                        string[] key = item.Trim().Split('=');
                        if (key.Length == 2)
                        {
                            if (key[0].Trim() != name.Trim())
                            {
                                newUrl += item + "&";
                            }
                        }
                        else
                        {
                            newUrl += item + "&";
                        }
                    }
                }
                url = newUrl + name + "=" + value;
            }
            else
            {
                // With no query yet, "/list" becomes "/list?page=3".
                url = url + "?" + name + "=" + value;
            }

            return url;
        }

        /// <summary>
        /// 添加url参数
        /// </summary>
        /// <param name="url">路径</param>
        /// <param name="param">参数键值对,键为参数名,值为参数值</param>
        /// <returns>没有任何参数则返回原url</returns>
        public static string SetRequest(this string url, Dictionary<string, object> param)
        {
            if (url == null)
            {
                url = "";
            }
            if (param == null)
            {
                param = new Dictionary<string, object>();
            }
            // Existing pairs whose trimmed key appears in param are dropped, and the rest keep a
            // trailing '&' so the new pairs can be appended directly.
            if (url.IndexOf('?') > -1)
            {

                string newUrl = url.Remove(url.IndexOf('?')) + "?";

                foreach (string item in url.Replace(newUrl, "").Split('&'))
                {
                    if (item.Trim() != "")
                    {
                        string[] key = item.Trim().Split('=');
                        if (key.Length == 2)
                        {
                            if (!param.ContainsKey(key[0].Trim()))
                            {
                                newUrl += item + "&";
                            }
                        }
                        else
                        {
                            newUrl += item + "&";
                        }
                    }
                }
                url = newUrl;
            }
            else
            {
                url += "?";
            }

            // i counts the pairs written, so '&' goes only between new pairs. Values are
            // URL-encoded through EncodingHelper and a null value becomes empty; keys are written
            // as given. For {a:1} on "/p?a=0&c=2" the result is "/p?c=2&a=1".
            int i = 0;
            foreach (KeyValuePair<string, object> item in param)
            {
                url = url + item.Key + "=" + EncodingHelper.UrlEncode(item.Value?.ToString() ?? "");//UrlDecode中会把+自动转换为空格

                i++;

                if (i < param.Count)
                {
                    url += "&";
                }
            }

            return url;
        }


        #endregion

        #region 主机头相关
        /// <summary>
        /// 获取当前请求的主机头（如www.cnblogs.com）
        /// </summary>
        /// <returns>当前请求的主机头</returns>
        public static String GetServiceHost()
        {
            // Host excludes the port, unlike GetAuthorityUrl, which uses Authority.
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.Url.Host.ToString();
            }
            return "";
        }
        #endregion
    }
}
