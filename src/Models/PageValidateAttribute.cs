/*
 * MVC page filter that resolves the target site and channel for requests whose identity is not
 * authenticated. It captures the host, controller, action and the webId and webInfoChannelTypeId
 * parameters. It maps the lowercased host through the domain list, falling back to the webId
 * parameter. SetWebInfo then loads the site and writes its id and paths into
 * HttpContext.Current.Items. Unlike the API version, WebInfoId, WebInfoChannelTypeId and
 * filterContextInfo are plain properties on the attribute. Authenticated requests skip all of
 * this.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Lanravia.Models
{
    /// <summary>
    /// 页面前台页面验证过滤
    /// </summary>
    public class PageValidateAttribute : ActionFilterAttribute
    {
        #region 基本属性
        /// <summary>
        /// 目标域Id
        /// </summary>
        public long WebInfoId { get; set; }
        /// <summary>
        /// 栏目Id
        /// </summary>
        public long WebInfoChannelTypeId { get; set; }
        /// <summary>
        /// 筛选器上下文信息
        /// </summary>
        public PageFilterContextInfo filterContextInfo { get; set; }

        /// <summary>
        /// 筛选器上下文信息
        /// </summary>
        public class PageFilterContextInfo
        {
            /// <summary>
            /// 初始化
            /// </summary>
            /// <param name="filterContext"></param>
            public PageFilterContextInfo(ActionExecutingContext filterContext)
            {
                // Authority includes the port when it is not the default one, for example
                // "host:8080".
                domainName = filterContext.RequestContext.HttpContext.Request.Url.Authority;
                controllerName = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName;
                actionName = filterContext.ActionDescriptor.ActionName;
                webId = filterContext.ActionParameters.GetLongValue("webId");
                webInfoChannelTypeId = filterContext.ActionParameters.GetLongValue("webInfoChannelTypeId");
            }
            /// <summary>
            /// 域名
            /// </summary>
            public string domainName { get; private set; }
            /// <summary>
            /// 块
            /// </summary>
            public string module { get; private set; }
            /// <summary>
            /// 域Id
            /// </summary>
            public long webId { get; private set; }
            /// <summary>
            /// The channel id read from the webInfoChannelTypeId action parameter, which
            /// OnActionExecuting copies into WebInfoChannelTypeId.
            /// </summary>
            public long webInfoChannelTypeId { get; private set; }
            /// <summary>
            /// 控制器名称
            /// </summary>
            public string controllerName { get; private set; }
            /// <summary>
            /// 动作名称
            /// </summary>
            public string actionName { get; private set; }

        }

        #endregion

        #region 重要函数

        /// <summary>
        /// 在调用操作方法之前发生。
        /// </summary>
        /// <param name="filterContext">筛选器上下文。</param>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // The admin subclass relies on this same condition: its permission check also runs
            // only for unauthenticated identities.
            if (filterContext.HttpContext.User.Identity.IsAuthenticated == false)
            {
                var contextInfo = new PageFilterContextInfo(filterContext);
                filterContextInfo = contextInfo;
                WebInfoChannelTypeId = contextInfo.webInfoChannelTypeId;
                // The host is lowercased before lookup, and a domain-list entry takes priority
                // over the webId parameter.
                string domainName = IPUrlHelper.GetAuthorityUrl().ToLower();
                Dictionary<string, KeyValuePair<long, string>> yumings = WebInfoManager.GetFilterYuMingList();
                if (yumings.ContainsKey(domainName))
                {
                    WebInfoId = SetWebInfo(yumings[domainName].Key);
                }
                else
                {
                    WebInfoId = SetWebInfo(contextInfo.webId);
                }
                // The base filter runs last, after the site and channel have been set.
                base.OnActionExecuting(filterContext);
            }
        }

        /// <summary>
        /// 获取域信息
        /// </summary>
        /// <param name="webId"></param>
        public static long SetWebInfo(long webId)
        {
            // Both branches write all three items, so readers always find them defined. The return
            // value is the found site's ID, or 0 when the lookup returns null.
            var WebInfoModel = WebInfoManager.GetModelbyCacheId(webId);
            if (WebInfoModel != null)
            {
                HttpContext.Current.Items["WebInfoId"] = WebInfoModel.ID;
                HttpContext.Current.Items["WebInfoWebPath"] = WebInfoModel.WebPath;
                HttpContext.Current.Items["WebInfoSysPath"] = WebInfoModel.SysPath;
                return WebInfoModel.ID;
            }
            else
            {
                HttpContext.Current.Items["WebInfoId"] = 0;
                HttpContext.Current.Items["WebInfoWebPath"] = "";
                HttpContext.Current.Items["WebInfoSysPath"] = "";
                return 0;
            }
        }

        /// <summary>
        /// 在执行操作方法之后由 ASP.NET MVC 框架调用。
        /// </summary>
        /// <param name="actionExecutedContext">操作执行的上下文。</param>
        public override void OnActionExecuted(ActionExecutedContext actionExecutedContext)
        {
            Exception exception = actionExecutedContext.Exception;
        }
        #endregion


    }
}
