/*
 * Picks the URL to send a visitor to through pluggable IIPRedirectRouter implementations.
 * GetModeList finds each concrete, non-generic router type and caches a map from full type name to
 * Title; as a side effect it also stores one instance per type in routers. GetCurrentRootUrl calls
 * it first, then uses the router named by the config's IPRedirectMode, or DefaultIPRedirectRouter
 * when none matches.
 */
using System;
using System.Collections.Generic;
using Lanravia;

namespace Lanravia
{
    /// <summary>
    /// 默认跳转
    /// </summary>
    public class DefaultIPRedirectRouter : IIPRedirectRouter
    {
        public string Title => "跳转默认页面";

        public string GetIPRedirectUrl()
        {
            WebConfig config = WebConfigManager.GetConfigByCache();
            if (config != null && string.IsNullOrWhiteSpace(config.DefaultPage) == false)
            {
                if (config.DefaultPage.StartsWith("/") || config.DefaultPage.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || config.DefaultPage.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    return config.DefaultPage;
                }
                else if (config.DefaultPage.ToLower() != "index.html")
                {
                    return "/" + config.DefaultPage;
                }
            }
            return "/";
        }
    }

    public class IPRedirectRouterHelper
    {
        /// <summary>
        /// Filled inside the GetModeList cache factory, which GetCurrentRootUrl runs before each
        /// lookup.
        /// </summary>
        private readonly static Dictionary<string, IIPRedirectRouter> routers = new Dictionary<string, IIPRedirectRouter>();
        public static Dictionary<string, string> GetModeList()
        {
            return CacheHelper.GetOrSet("IPRedirectRouterHelper_", () =>
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                IList<Type> roomList = AssemblyHelper.GetItemClassTypes(typeof(IIPRedirectRouter));
                if (roomList != null)
                {
                    foreach (Type type in roomList)
                    {
                        if (!type.IsAbstract && !type.IsGenericType)
                        {
                            var valkue = (IIPRedirectRouter)Activator.CreateInstance(type);
                            result.Lanravia_AddOrCover(valkue.GetType().FullName, valkue.Title);
                            // Keys are full type names, so IPRedirectMode must hold a full type
                            // name to pick a router; a repeated name replaces the earlier
                            // instance.
                            routers[valkue.GetType().FullName] = valkue;
                        }
                    }
                }
                return result;
            });
        }

        public static string GetCurrentRootUrl()
        {
            GetModeList();
            // The fallback is a new DefaultIPRedirectRouter on every call that finds no match.
            return routers.Lanravia_GetOrDefault(WebConfigManager.GetConfigByCache().IPRedirectMode, new DefaultIPRedirectRouter()).GetIPRedirectUrl();
        }
    }
}
