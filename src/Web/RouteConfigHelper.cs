/*
 * Keeps ASP.NET routes in the global RouteTable in step with site channels and articles. The
 * public RouteUpdate overloads load the sites returned for a webId, pick for each enabled site the
 * id whose data the route serves, and hand off to private overloads that first clear that site's
 * old routes and then map new ones; disabled sites only have their routes removed. Route names
 * follow fixed patterns of site, channel and article ids, and FindRoute resolves them by table
 * name or by a "routeName" data token. AddRoutes replaces any route of the same name and puts the
 * new route at the front of the table.
 */
using Lanravia.BLL;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Security.Policy;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Lanravia.Web
{
    public class RouteConfigHelper
    {

        #region 对外操作方法
        /// <summary>
        /// 更新路由
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="channelId"></param>
        /// <param name="ch"></param>
        /// <param name="url"></param>
        /// <param name="childUrl"></param>
        public static void RouteUpdate(long webId, long channelId, WebInfoChannelType ch, string url, string childUrl,bool isPage)
        {
            // A null list leaves the table untouched; otherwise every returned site is handled on
            // its own.
            IList<WebInfo> webs = WebInfoManager.GetAllListbyCacheCopyId(0, webId);
            if (webs != null)
                foreach (WebInfo web in webs)
                {
                    if (web.status == true)
                    {
                        // Only the 引用内容 copy type switches the data id to CopyWebInfoId; every
                        // other type, listed or not, keeps web.ID. The data id goes into route
                        // defaults, while web.ID is always the id used in route names.
                        long realId = web.ID;
                        if (web.CopyWebType == CopyWebType.仅菜单)
                            realId = web.ID;
                        else if (web.CopyWebType == CopyWebType.引用内容)
                            realId = web.CopyWebInfoId;
                        else if (web.CopyWebType == CopyWebType.复制内容)
                            realId = web.ID;
                        else if (web.CopyWebType == CopyWebType.同步添加)
                            realId = web.ID; ;
                        // A site path of "default/" in any letter case adds no prefix, so its
                        // relative channel urls are mapped at the site root.
                        if (web.WebPath.ToLower() == "default/")
                            RouteUpdate(realId, web.ID, "", channelId, ch, url, childUrl,isPage);
                        else
                            RouteUpdate(realId, web.ID, web.WebPath, channelId, ch, url, childUrl, isPage);
                    }
                    else
                        RouteConfigHelper.RemoveOneRoutes(web.ID, channelId);
                }
        }

        /// <summary>
        /// 更新路由
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="channelId"></param>
        /// <param name="ch"></param>
        /// <param name="articleId"></param>
        /// <param name="url"></param>
        public static void RouteUpdate(long webId, long channelId, WebInfoChannelType ch, long articleId, string url)
        {
            // Same per-site loop as the channel overload, but only the single article route named
            // by articleId is replaced or removed.
            IList<WebInfo> webs = WebInfoManager.GetAllListbyCacheCopyId(0, webId);
            if (webs != null)
                foreach (WebInfo web in webs)
                {
                    if (web.status == true)
                    {
                        long realId = web.ID;
                        if (web.CopyWebType == CopyWebType.仅菜单)
                            realId = web.ID;
                        else if (web.CopyWebType == CopyWebType.引用内容)
                            realId = web.CopyWebInfoId;
                        else if (web.CopyWebType == CopyWebType.复制内容)
                            realId = web.ID;
                        else if (web.CopyWebType == CopyWebType.同步添加)
                            realId = web.ID; ;
                        if (web.WebPath.ToLower() == "default/")
                            RouteUpdate(realId, web.ID, "", channelId, ch, articleId, url);
                        else
                            RouteUpdate(realId, web.ID, web.WebPath, channelId, ch, articleId, url);
                    }
                    else
                        RouteConfigHelper.RemoveOneRoutes(web.ID, channelId, articleId);
                }
        }

        /// <summary>
        /// Builds the paging pattern from a channel url. Example: "/news/list.html?x=1" splits into
        /// "/news/list.html" and "?x=1", the extension is cut, giving
        /// "/news/list-page-{pageIndex}.html?x=1". A url that already holds {pageIndex} is returned
        /// unchanged, and null is treated as empty.
        /// </summary>
        public static string GetPageUrl(string url)
        {
            url = url ?? "";
            if (url.IndexOf("{pageIndex}") > -1)
                return url;
            string sufUrl = "";
            int pIndex = url.IndexOf("?");
            if (pIndex > -1)
            {
                sufUrl = url.Substring(pIndex);
                url = url.Substring(0, pIndex);
            }
            // A dot before the last slash belongs to a folder name, not an extension, so
            // "a.b/list" becomes "a.b/list-page-{pageIndex}.html".
            if (url.LastIndexOf('.') <= url.LastIndexOf('/'))
                return url + "-page-{pageIndex}.html" + sufUrl;
            else
                return url.Remove(url.LastIndexOf('.')) + "-page-{pageIndex}.html" + sufUrl;

        }

        /// <summary>
        /// 验证是否是无效路由
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool isValidRouteUrl(string url)
        {
            // Returns false for blank text, "#", any "javascript:" value and absolute http/https
            // links, comparing trimmed and case-insensitively; only true values get routes mapped.
            if (string.IsNullOrWhiteSpace(url) || url.ToLower().Trim() == "#" || url.ToLower().Trim() == "javascript:;" || url.ToLower().Trim() == "javascript:void(0);" || url.ToLower().Trim().StartsWith("javascript:") || url.ToLower().Trim().StartsWith("http://") || url.ToLower().Trim().StartsWith("https://"))
                return false;
            return true;
        }

        /// <summary>
        /// 过期路由
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="channelId"></param>
        public static void RemoveRoutes(long webId, long channelId)
        {
            //获取所有站点
            var webIds = new List<long>();
            // Site ids are collected before the lock is taken, so the manager call runs outside
            // it; the channel, paging and child routes are then removed for every site.
            IList<WebInfo> wi = WebInfoManager.GetAllListbyCacheCopyId(0, webId);
            if (wi != null)
                foreach (WebInfo item in wi)
                    webIds.Add(item.ID);
            using (RouteTable.Routes.GetWriteLock())
            {
                foreach (var id in webIds)
                {
                    // Names are built from each site's own ID, matching how RouteUpdate names
                    // routes for that site.
                    string rName = GetRouteName(id, channelId);
                    // The lookup returns null for an unknown name, so absent routes are skipped.
                    if (FindRoute(rName) != null)
                        RouteTable.Routes.Remove(FindRoute(rName));
                    string pName = GetPagesRouteName(id, channelId);
                    if (FindRoute(pName) != null)
                        RouteTable.Routes.Remove(FindRoute(pName));
                    string childName = GetChildsRouteName(id, channelId);
                    if (FindRoute(childName) != null)
                        RouteTable.Routes.Remove(FindRoute(childName));

                }
            }
        }
        /// <summary>
        /// 过期路由
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="channelId"></param>
        /// <param name="articleId"></param>
        public static void RemoveRoutes(long webId, long channelId, long articleId)
        {
            //获取所有站点
            var webIds = new List<long>();
            // Removes only the per-article child route for each site; the channel's own routes
            // stay.
            IList<WebInfo> wi = WebInfoManager.GetAllListbyCacheCopyId(0, webId);
            if (wi != null)
                foreach (WebInfo item in wi)
                    webIds.Add(item.ID);
            using (RouteTable.Routes.GetWriteLock())
            {
                foreach (var id in webIds)
                {
                    var childName = GetChildRouteName(id, channelId, articleId);
                    if (FindRoute(childName) != null)
                    {
                        RouteTable.Routes.Remove(FindRoute(childName));
                    }
                }
            }

        }
        #endregion

        #region 私有操作方法

        /// <summary>
        /// Example names for site 3, channel 7, article 9: "route_3_7", "route_3_7_pages",
        /// "route_3_7_childs" and "route_3_7_childs_9". Each name is unique per site and channel,
        /// which lets AddRoutes replace by name.
        /// </summary>
        private static string GetRouteName(long realWebId, long channelId)
        {
            return string.Format("route_{0}_{1}", realWebId, channelId);
        }
        private static string GetPagesRouteName(long realWebId, long channelId)
        {
            return string.Format("route_{0}_{1}_pages", realWebId, channelId);
        }
        private static string GetChildsRouteName(long realWebId, long channelId)
        {
            return string.Format("route_{0}_{1}_childs", realWebId, channelId);
        }
        private static string GetChildRouteName(long realWebId, long channelId, long articleId)
        {
            return string.Format("route_{0}_{1}_childs_{2}", realWebId, channelId, articleId);
        }
        private static RouteBase FindRoute(string routeName)
        {
            // The table's name lookup comes first; if it gives null, Route entries are scanned for
            // a matching "routeName" data token, so routes moved by AddRoutes are still found.
            // Returns null when neither matches.
            return RouteTable.Routes[routeName] ?? RouteTable.Routes.OfType<System.Web.Routing.Route>().FirstOrDefault(r => r.DataTokens != null && routeName.Equals(r.DataTokens["routeName"]));
        }


        private static void RouteUpdate(long dataWebID, long realWebId, string webPath, long channelId, WebInfoChannelType ch, string url, string childUrl,bool isPage)
        {
            // The three channel routes are cleared first, so a channel whose url is no longer
            // routable or whose template is gone ends up with no routes.
            RouteConfigHelper.RemoveOneRoutes(realWebId, channelId);
            Dictionary<long, RazorCshtml> allRCs = RazorCshtmlManager.GetAllDictionaryTo();
            // A null channel type or an unroutable url skips both the channel and the child
            // routes.
            if (ch != null && isValidRouteUrl(url))
            {
                if (allRCs.ContainsKey(ch.RazorCshtmlId))   //判断是否有频道
                {
                    // A leading "/" marks a url as site-root based: the slash is trimmed, since
                    // ASP.NET route patterns may not start with "/", and webPath is not prefixed.
                    // Otherwise webPath is prepended, e.g. "en/" plus "news.html" gives
                    // "en/news.html".
                    if (url.StartsWith("/"))
                    {
                        RouteConfigHelper.AddRoutes(GetRouteName(realWebId, channelId), url.TrimStart('/'), dataWebID, realWebId, ch.ControllerName, ch.ActionName, 0, channelId);
                        // The paging route serves the same action with isPage defaulting to 1,
                        // over the pattern built by GetPageUrl.
                        if (isPage)
                            RouteConfigHelper.AddRoutes(GetPagesRouteName(realWebId, channelId), GetPageUrl(url.TrimStart('/')), dataWebID, realWebId, ch.ControllerName, ch.ActionName, 0, channelId, isPage);
                    }

                    else
                    {
                        RouteConfigHelper.AddRoutes(GetRouteName(realWebId, channelId), webPath + url, dataWebID, realWebId, ch.ControllerName, ch.ActionName, 0, channelId);
                        if (isPage)
                            RouteConfigHelper.AddRoutes(GetPagesRouteName(realWebId, channelId), webPath + GetPageUrl(url), dataWebID, realWebId, ch.ControllerName, ch.ActionName, 0, channelId, isPage);
                    }
                }
                // The child route points to ActionName plus "Detail" and is mapped only when the
                // child template exists, childUrl is routable and differs from url ignoring case,
                // so the two never share one pattern.
                if (allRCs.ContainsKey(ch.ChildRazorCshtmlId) && isValidRouteUrl(childUrl) && url.ToLower() != childUrl.ToLower())
                {
                    if (childUrl.StartsWith("/"))
                        RouteConfigHelper.AddRoutes(GetChildsRouteName(realWebId, channelId), childUrl.TrimStart('/'), dataWebID, realWebId, ch.ControllerName, ch.ActionName + "Detail", 0, channelId);
                    else
                        RouteConfigHelper.AddRoutes(GetChildsRouteName(realWebId, channelId), webPath + childUrl, dataWebID, realWebId, ch.ControllerName, ch.ActionName + "Detail", 0, channelId);
                }
            }
        }

        /// <summary>
        /// 更新路由
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="channelId"></param>
        /// <param name="articleId"></param>
        /// <param name="url"></param>
        /// 

        private static void RouteUpdate(long webID, long realWebId, string webPath, long channelId, WebInfoChannelType ch, long articleId, string url)
        {
            // Only this article's route is replaced. Unlike the channel overload, the url is
            // always prefixed with webPath, and only blank and http/https values are refused.
            RouteConfigHelper.RemoveOneRoutes(realWebId, channelId, articleId);

            Dictionary<long, RazorCshtml> allRCs = RazorCshtmlManager.GetAllDictionaryTo();
            if (ch != null)
                if (!string.IsNullOrWhiteSpace(url) && !url.ToLower().StartsWith("http://") && !url.ToLower().StartsWith("https://"))
                    if (allRCs.ContainsKey(ch.ChildRazorCshtmlId))   //判断是否有文章
                        if (!string.IsNullOrWhiteSpace(url))
                        {
                            // The articleId becomes a route default, so the pattern resolves to
                            // the detail action for this one article.
                            RouteConfigHelper.AddRoutes(GetChildRouteName(realWebId, channelId, articleId), webPath + url, webID, realWebId, ch.ControllerName, ch.ActionName + "Detail", articleId, channelId);
                        }
        }
        /// <summary>
        /// 删除单条路由
        /// </summary>
        /// <param name="webID"></param>
        /// <param name="channelId"></param>
        static void RemoveOneRoutes(long webID, long channelId)
        {
            // Works on one site id only, unlike the public RemoveRoutes, which spans every site
            // returned for a webId.
            using (RouteTable.Routes.GetWriteLock())
            {
                string rName = GetRouteName(webID, channelId);
                if (FindRoute(rName) != null)
                    RouteTable.Routes.Remove(FindRoute(rName));
                string pName = GetPagesRouteName(webID, channelId);
                if (FindRoute(pName) != null)
                    RouteTable.Routes.Remove(FindRoute(pName));
                string childName = GetChildsRouteName(webID, channelId);
                if (FindRoute(childName) != null)
                    RouteTable.Routes.Remove(FindRoute(childName));
            }
        }
        /// <summary>
        /// 删除单条路由
        /// </summary>
        /// <param name="webID"></param>
        /// <param name="channelId"></param>
        /// <param name="articleId"></param>
        static void RemoveOneRoutes(long webID, long channelId, long articleId)
        {
            // Removes just the per-article child route of one site and channel.
            using (RouteTable.Routes.GetWriteLock())
            {
                var chName = GetChildRouteName(webID, channelId, articleId);
                if (FindRoute(chName) != null)
                {
                    RouteTable.Routes.Remove(FindRoute(chName));
                }
            }
        }

        /// <summary>
        /// 删除指定路由
        /// </summary>
        /// <param name="routeName"></param>
        static void RemoveRoutes(string routeName)
        {
            // Used by AddRoutes to clear a name before mapping it again; an unknown name does
            // nothing.
            using (RouteTable.Routes.GetWriteLock())
            {
                if (FindRoute(routeName) != null)
                {
                    RouteTable.Routes.Remove(FindRoute(routeName));
                }
            }
        }

        /// <summary>
        /// 添加路由
        /// </summary>
        /// <param name="routeName"></param>
        /// <param name="url"></param>
        /// <param name="dataWebId"></param>
        /// <param name="realWebId"></param>
        /// <param name="controllerName"></param>
        /// <param name="actionName"></param>
        /// <param name="articleId"></param>
        /// <param name="channelId"></param>
        static void AddRoutes(string routeName, string url, long dataWebId, long realWebId, string controllerName, string actionName, long articleId = 0, long channelId = 0, bool isPage = false, string keyText = null)
        {
            // Any exception is swallowed. If mapping fails after the removal below, the name is
            // left with no route at all.
            try
            {
                // Ids below 1 become UrlParameter.Optional instead of a fixed default: articleId 0
                // is optional, articleId 9 defaults to 9.
                var objArticleId = (articleId < 1) ? (object)UrlParameter.Optional : (object)articleId;
                var objChannelId = (channelId < 1) ? (object)UrlParameter.Optional : (object)channelId;
                var objKkeyText = string.IsNullOrEmpty(keyText) ? (object)UrlParameter.Optional : (object)keyText;
                // isPage true puts a default of 1 into the route; false leaves it optional.
                var objIsPage = isPage ? (object)1 : (object)UrlParameter.Optional;
                // Removing by name first keeps one route per name, and MapRoute would reject a
                // name still in the table's name map.
                RouteConfigHelper.RemoveRoutes(routeName);
                using (RouteTable.Routes.GetWriteLock())
                {
                    // Any "#fragment" is cut off the pattern, so "news.html#top" maps as
                    // "news.html".
                    var mappedRoute = RouteCollectionExtensions.MapRoute(RouteTable.Routes, routeName, (url ?? "").Split('#')[0], new { dataWebID = dataWebId, realWebId = realWebId, controller = controllerName, action = actionName, articleId = objArticleId, channelId = objChannelId, keyText = objKkeyText, isPage = objIsPage });
                    // The name is also kept in DataTokens, since moving the route below drops it
                    // from the table's name map.
                    if (mappedRoute.DataTokens == null)
                        mappedRoute.DataTokens = new RouteValueDictionary();
                    mappedRoute.DataTokens["routeName"] = routeName;
                    // MapRoute appends at the end; moving that last route to index 0 makes the
                    // most recently added route match before every earlier one, including those
                    // registered at startup.
                    var lastRoute = RouteTable.Routes.LastOrDefault();
                    if (lastRoute != null)
                    {
                        RouteTable.Routes.RemoveAt(RouteTable.Routes.Count - 1);
                        RouteTable.Routes.Insert(0, lastRoute);
                    }
                }

            }
            catch { }
        }

        #endregion
    }
}
