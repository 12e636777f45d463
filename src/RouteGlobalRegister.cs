/*
 * Registers Web API and MVC routes when the application starts. Attribute routes come first, then
 * the shared handler route, then one API route and one backend page route per site. Each per-site
 * route carries the site's key as the webId default and uses the site's value as the URL prefix.
 * The nested handler adds session state to Web API requests.
 */
using System;
using System.Web;
using System.Web.Http;
using System.Web.Http.WebHost;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;

namespace Lanravia
{
    /// <summary>
    /// 路由注册：每个站点的后台页面 /{SysPath}Manager/{action} 与接口 /api/{SysPath}ApiManager/{action}
    /// </summary>
    public class RouteGlobalRegister : IGlobalRegister
    {
        public void Application_End(object sender, EventArgs e)
        {
        }

        public void Application_Start(object sender, EventArgs e)
        {
            // 启动中又被要求重启（如连续添加、删除网站）时，线程会被中止；Web API 在初始化之前就记为已初始化，
            // 中断的设置不再重做，站点若未卸载，每个请求都答 500。放在 finally 里，中止等设置做完
            try
            {
            }
            finally
            {
                // The site list is read once, and both route tables are built from this same list.
                var sites = WebInfoManager.GetWebInfoSysPathList();
                GlobalConfiguration.Configure(config =>
                {
                    config.MapHttpAttributeRoutes();
                    foreach (var site in sites)
                    {
                        // The route name ends with the site key, so the keys must be distinct for
                        // the names to be unique. A value of "x/" gives the template
                        // "api/x/ApiManager/{action}".
                        config.Routes.MapHttpRoute("ApiManager_" + site.Key, "api/" + site.Value + "ApiManager/{action}", new { controller = "ApiManager", webId = site.Key });
                    }
                });
                RouteCollection routes = RouteTable.Routes;
                routes.MapMvcAttributeRoutes();
                // This is registered before the site routes; the first matching route wins, so
                // Handler/{action} always reaches PublicController.
                routes.MapRoute("ValidateCode", "Handler/{action}", new { controller = "Public" });
                foreach (var site in sites)
                {
                    // The action defaults to Main, so a URL ending in the site prefix plus
                    // "Manager" opens the Main page.
                    routes.MapRoute("Manager_" + site.Key, site.Value + "Manager/{action}", new { controller = "Manager", action = "Main", webId = site.Key });
                }
            }
        }

        /// <summary>
        /// 带会话的接口处理（GlobalHelper.Application_PostMapRequestHandler 换上它：验证码、登录读写会话）
        /// </summary>
        public class SessionControllerHandler : HttpControllerHandler, IRequiresSessionState
        {
            /// <summary>
            /// This only passes the route data to HttpControllerHandler; implementing
            /// IRequiresSessionState is what makes ASP.NET load the session.
            /// </summary>
            public SessionControllerHandler(RouteData routeData) : base(routeData)
            {
            }
        }
    }
}
