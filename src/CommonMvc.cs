/*
 * Static helpers that build URL strings for an ASP.NET MVC site by joining a path prefix, an
 * optional controller segment and a page path. Some overloads read the prefix from
 * HttpContext.Current.Items["WebInfoSysPath"], so they need an active request whose Items already
 * hold that entry; the rest take the prefix as an argument. No separator is added after the
 * prefix, so "admin/" plus controller "user" and url "list" gives "/admin/user/list". The
 * GetWebUrl overloads first turn placeholder links into "javascript:void(0);", pass absolute and
 * rooted URLs through, and otherwise decide between a root path, a prefixed path or an absolute
 * address on a mapped domain. GetChildUrl fills channel and article ids into a link template.
 */
using Lanravia.Enum;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Lanravia
{
    public class CommonMvc
    {
        /// <summary>
        /// Builds an HttpNotFoundResult, so an action that returns it answers with HTTP 404.
        /// </summary>
        public static ActionResult RedirectToNotFoundResult()
        {
            return new HttpNotFoundResult();
        }

        #region 获取接口url
        /// <summary>
        /// 获取系统的接口url
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetItemSysApiUrl(string controller, string url)
        {
            // A null, empty or whitespace url yields "" whatever the controller is, so callers can
            // test the result for emptiness.
            if (!string.IsNullOrWhiteSpace(url))
            {
                if (!string.IsNullOrWhiteSpace(controller))
                {
                    // Needs HttpContext.Current to be set. Example: an item value of "admin/",
                    // controller "user" and url "list" give "/api/admin/user/list". If the item is
                    // absent, ?. gives null, which concatenates as empty, so the result is
                    // "/api/user/list".
                    return "/api/" + HttpContext.Current.Items["WebInfoSysPath"]?.ToString() + controller + "/" + url;
                }
                else
                {
                    // With no controller, the url follows the prefix directly: "admin/" and
                    // "home/index" give "/api/admin/home/index".
                    return "/api/" + HttpContext.Current.Items["WebInfoSysPath"]?.ToString() + url;
                }
            }

            return "";
        }
        #endregion

        #region 获取Web的url
        /// <summary>
        /// 获取系统的Web的url
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetItemSysWebUrl(string controller, string url)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                if (!string.IsNullOrWhiteSpace(controller))
                {
                    // Same joining as the API variant but without the "/api/" segment: "admin/",
                    // "user" and "list" give "/admin/user/list".
                    return "/" + HttpContext.Current.Items["WebInfoSysPath"]?.ToString() + controller + "/" + url;
                }
                else
                {
                    return "/" + HttpContext.Current.Items["WebInfoSysPath"]?.ToString() + url;
                }
            }

            return "";
        }

        /// <summary>
        /// 获取系统的Web的Url
        /// </summary>
        /// <param name="sysPath"></param>
        /// <param name="controller"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetItemSysWebUrl(string sysPath, string controller, string url)
        {
            // Takes the prefix explicitly instead of reading the request Items, so it also works
            // where no HttpContext is available.
            if (!string.IsNullOrWhiteSpace(url))
            {
                if (!string.IsNullOrWhiteSpace(controller))
                {
                    return "/" + sysPath + controller + "/" + url;
                }
                else
                {
                    return "/" + sysPath + url;
                }
            }

            // Unlike the other builders, a blank url returns sysPath itself, with no leading slash
            // added: "admin/" comes back as "admin/", and a null sysPath comes back as null.
            return sysPath;
        }
        #endregion

        #region 获取系统的前缀
        /// <summary>
        /// 获取系统的前缀
        /// </summary>
        /// <param name="sysPath"></param>
        /// <param name="controller"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetSysApiUrl(string sysPath, string controller, string url)
        {
            // Same result shape as GetItemSysApiUrl, but the prefix comes from the caller rather
            // than from HttpContext.
            if (!string.IsNullOrWhiteSpace(url))
            {
                if (!string.IsNullOrWhiteSpace(controller))
                {
                    return "/api/" + sysPath + controller + "/" + url;
                }
                else
                {
                    return "/api/" + sysPath + url;
                }
            }

            return "";
        }
        #endregion

        #region 获取存取链接
        /// <summary>
        /// 获取系统的链接
        /// </summary>
        /// <param name="webPath"></param>
        /// <param name="controller"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetSysUrl(string webPath, string controller, string url)
        {
            // Joins webPath the same way: "en/", "news" and "list" give "/en/news/list". A blank
            // url gives "".
            if (!string.IsNullOrWhiteSpace(url))
            {
                if (!string.IsNullOrWhiteSpace(controller))
                {
                    return "/" + webPath + controller + "/" + url;
                }
                else
                {
                    return "/" + webPath + url;
                }
            }

            return "";
        }
        #endregion

        #region 获取Web链接
        /// <summary>
        /// 获取站点url
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetWebUrl(string webPath, string controller, string url)
        {
            // A null url is treated as "" for these checks only. The three placeholder forms are
            // compared after trimming and lower-casing, so " # " and "JavaScript:;" both become
            // "javascript:void(0);".
            if ((url ?? "").ToLower().Trim() == "#" || (url ?? "").ToLower().Trim() == "javascript:;" || (url ?? "").ToLower().Trim() == "javascript:void(0);")
            {
                return "javascript:void(0);";
            }

            // With a blank webPath the url is returned exactly as passed, with no slash or prefix
            // added.
            if (!string.IsNullOrWhiteSpace(webPath))
            {
                // Absolute http/https addresses and paths that start with "/" are returned
                // unchanged, so webPath only affects relative paths.
                if (url.ToLower().StartsWith("http://") || url.ToLower().StartsWith("https://"))
                {
                    return url;
                }
                else if (url.StartsWith("/"))
                {
                    return url;
                }
                else
                {
                    // "default/" is compared case-insensitively and marks the root site. A
                    // controller still keeps the prefix, so "default/", "news" and "list" give
                    // "/default/news/list".
                    if (webPath.ToLower() == "default/")
                    {
                        if (!string.IsNullOrWhiteSpace(controller))
                        {
                            return "/" + webPath + controller + "/" + url;
                        }
                        else if (url.ToLower() == "index.html")
                        {
                            // The page "index.html" (in any case) maps to the site root, which is
                            // Common.GetRootUrl() followed by a slash.
                            return Common.GetRootUrl() + "/";
                        }
                        else if (url == "./" || url == "/" || url == "/./")
                        {
                            return Common.GetRootUrl() + "/";
                        }
                        else
                        {
                            // Other relative pages of the default site are rooted without the
                            // prefix: "about.html" becomes "/about.html".
                            return "/" + url;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(controller))
                        {
                            return "/" + webPath + controller + "/" + url;
                        }
                        else
                        {
                            // For any other site the prefix is kept: "en/" and "about.html" give
                            // "/en/about.html".
                            return "/" + webPath + url;
                        }
                    }
                }
            }
            else
            {
                return url;
            }
        }

        /// <summary>
        /// 获取站点url
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetWebUrl(WebInfo currentWeb, string controller, string url)
        {
            // Uses the same placeholder handling as the string overload. Here the absolute and
            // rooted checks below run whatever the site is.
            if ((url ?? "").ToLower().Trim() == "#" || (url ?? "").ToLower().Trim() == "javascript:;" || (url ?? "").ToLower().Trim() == "javascript:void(0);")
            {
                return "javascript:void(0);";
            }

            if (url.ToLower().StartsWith("http://") || url.ToLower().StartsWith("https://"))
            {
                return url;
            }
            else if (url.StartsWith("/"))
            {
                return url;
            }
            else
            {
                // A null site, or a WebPath equal to "default/" in any case, is treated as the
                // root site. Unlike the string overload, a controller gets no prefix here: "news"
                // and "list" give "/news/list".
                if (currentWeb == null || currentWeb.WebPath.ToLower() == "default/")
                {
                    if (!string.IsNullOrWhiteSpace(controller))
                    {
                        return "/" + controller + "/" + url;
                    }
                    else if (url == "./" || url == "/" || url == "/./" || url.ToLower() == "index.html")
                    {
                        return Common.GetRootUrl() + "/";
                    }
                    else
                    {
                        return "/" + url;
                    }
                }
                else
                {
                    // For a site of type 引用内容, the result depends on the host of the current
                    // request. The lower-cased host is looked up in the domain map from
                    // WebInfoManager.GetFilterYuMingList(), and each value's Key is compared with
                    // the site ID.
                    if (currentWeb != null && currentWeb.CopyWebType == CopyWebType.引用内容)
                    {
                        var domain = IPUrlHelper.GetAuthorityUrl().ToLower();
                        var dicYuMings = WebInfoManager.GetFilterYuMingList();
                        if (dicYuMings.ContainsKey(domain))
                        {
                            var dicYuMing = dicYuMings[domain];
                            // The request host maps to this site, so links stay relative and drop
                            // WebPath, because that host already serves the site: controller
                            // "news" and url "list" give "/news/list".
                            if (dicYuMing.Key == currentWeb.ID)
                            {
                                if (!string.IsNullOrWhiteSpace(controller))
                                {
                                    return "/" + controller + "/" + url;
                                }
                                else
                                {
                                    // Root aliases ("./", "/", "/./", "index.html") go to the site
                                    // root only when WebPath is blank. Every other page becomes
                                    // "/" + url.
                                    if (string.IsNullOrWhiteSpace(currentWeb.WebPath) || currentWeb.WebPath == "default/")
                                    {
                                        if (url == "./" || url == "/" || url == "/./" || url.ToLower() == "index.html")
                                        {
                                            return Common.GetRootUrl() + "/";
                                        }
                                        else
                                        {
                                            return "/" + url;
                                        }
                                    }
                                    else
                                    {
                                        return "/" + url;
                                    }
                                }
                            }
                        }

                        // Otherwise, if some non-empty domain in the map belongs to this site,
                        // links become absolute on that domain. This lets the page point across to
                        // the host that serves the referenced site.
                        if (dicYuMings.Any(m => m.Value.Key == currentWeb.ID && m.Key != ""))
                        {
                            var firstOrDefault = dicYuMings.FirstOrDefault(m => m.Value.Key == currentWeb.ID);
                            string resultDomain = "http://" + firstOrDefault.Key;
                            if (!string.IsNullOrWhiteSpace(controller))
                            {
                                return resultDomain + "/" + controller + "/" + url;
                            }
                            else
                            {
                                if (string.IsNullOrWhiteSpace(currentWeb.WebPath) || currentWeb.WebPath == "default/")
                                {
                                    if (url == "./" || url == "/" || url == "/./" || url.ToLower() == "index.html")
                                    {
                                        // A root alias on such a site gives the bare mapped domain
                                        // with a trailing slash.
                                        return resultDomain + "/";
                                    }
                                    else
                                    {
                                        return resultDomain + "/" + url;
                                    }
                                }
                                else
                                {
                                    return resultDomain + "/" + url;
                                }
                            }
                        }
                        else
                        {
                            // No domain maps to the site, so it falls back to prefixing with
                            // WebPath, the same way a normal site does: "en/", "news" and "list"
                            // give "/en/news/list".
                            if (!string.IsNullOrWhiteSpace(controller))
                            {
                                return "/" + currentWeb.WebPath + controller + "/" + url;
                            }
                            else
                            {
                                if (string.IsNullOrWhiteSpace(currentWeb.WebPath) || currentWeb.WebPath == "default/")
                                {
                                    if (url == "./" || url == "/" || url == "/./" || url.ToLower() == "index.html")
                                    {
                                        return Common.GetRootUrl() + "/";
                                    }
                                    else
                                    {
                                        return "/" + url;
                                    }
                                }
                                else
                                {
                                    return "/" + currentWeb.WebPath + url;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other copy types always use WebPath as the prefix: "en/" with controller
                        // "news" and url "list" gives "/en/news/list", and with no controller
                        // "about.html" gives "/en/about.html".
                        if (!string.IsNullOrWhiteSpace(controller))
                        {
                            return "/" + currentWeb.WebPath + controller + "/" + url;
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(currentWeb.WebPath) || currentWeb.WebPath == "default/")
                            {
                                if (url == "./" || url == "/" || url == "/./" || url.ToLower() == "index.html")
                                {
                                    return Common.GetRootUrl() + "/";
                                }
                                else
                                {
                                    return "/" + url;
                                }
                            }
                            else
                            {
                                return "/" + currentWeb.WebPath + url;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 获取子链接
        /// <summary>
        /// 获取子链接
        /// </summary>
        /// <param name="url"></param>
        /// <param name="channelId"></param>
        /// <param name="articleId"></param>
        /// <returns></returns>
        public static string GetChildUrl(string url, long channelId, long articleId)
        {
            // Every occurrence of each placeholder is replaced, and matching is case-sensitive. A
            // null url gives "". Example: "/list/{channelId}/{articleId}.html" with 5 and 12 gives
            // "/list/5/12.html".
            return (url ?? "").Replace("{channelId}", channelId.ToString() ?? "")
                    .Replace("{articleId}", articleId.ToString() ?? "");
        }
        #endregion
    }
}
