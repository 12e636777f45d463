/*
 * Web API action filter that works out which site and channel a request targets and records them
 * in HttpContext.Current.Items. The properties store their values in the request items rather than
 * on the attribute instance, so each request has its own values. The getters return 0 or null when
 * there is no HTTP context or nothing was stored. OnActionExecuting picks the site from the
 * request host's entry in the domain list, falling back to the webId action argument. It then
 * loads that site and publishes its id and paths. Derived filters call it first and then read
 * WebInfoChannelTypeId.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http.Filters;

namespace Lanravia.Models
{
    /// <summary>
    /// API验证过滤
    /// </summary>
    public class ApiValidateAttribute : ActionFilterAttribute
    {
        #region 基本属性
        /// <summary>
        /// 目标域Id
        /// </summary>
        public long WebInfoId
        {
            // The prefixed key keeps this value separate from the plain "WebInfoId" item that
            // OnActionExecuting also writes.
            get { return GetRequestLong("ApiValidateAttribute.WebInfoId"); }
            private set { HttpContext.Current.Items["ApiValidateAttribute.WebInfoId"] = value; }
        }
        /// <summary>
        /// 栏目Id
        /// </summary>
        public long WebInfoChannelTypeId
        {
            get { return GetRequestLong("ApiValidateAttribute.WebInfoChannelTypeId"); }
            private set { HttpContext.Current.Items["ApiValidateAttribute.WebInfoChannelTypeId"] = value; }
        }

        private static long GetRequestLong(string key)
        {
            object v = HttpContext.Current == null ? null : HttpContext.Current.Items[key];
            // Only a boxed long is accepted; a missing item, or one stored as another numeric
            // type, reads as 0.
            return v is long ? (long)v : 0;
        }

        /// <summary>
        /// 筛选器上下文信息
        /// </summary>
        public ApiFilterContextInfo filterContextInfo
        {
            // The "as" cast yields null if the item is absent or holds another type.
            get { return HttpContext.Current == null ? null : HttpContext.Current.Items["ApiValidateAttribute.filterContextInfo"] as ApiFilterContextInfo; }
            private set { HttpContext.Current.Items["ApiValidateAttribute.filterContextInfo"] = value; }
        }
        /// <summary>
        /// 筛选器上下文信息
        /// </summary>
        public class ApiFilterContextInfo
        {
            /// <summary>
            /// 初始化
            /// </summary>
            /// <param name="filterContext"></param>
            public ApiFilterContextInfo(System.Web.Http.Controllers.HttpActionContext filterContext)
            {
                // Uri.Authority includes the port when it is not the default one, for example
                // "host:8080".
                domainName = filterContext.Request.RequestUri.Authority;
                controllerName = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName;
                actionName = filterContext.ActionDescriptor.ActionName;
                webId = filterContext.ActionArguments.GetLongValue("webId");
                webInfoChannelTypeId = filterContext.ActionArguments.GetLongValue("webInfoChannelTypeId");
            }
            /// <summary>
            /// 栏目Id
            /// </summary>
            public long webInfoChannelTypeId { get; private set; }
            /// <summary>
            /// 域名
            /// </summary>
            public string domainName { get; private set; }
            /// <summary>
            /// 域Id
            /// </summary>
            public long webId { get; private set; }
            /// <summary>
            /// 块
            /// </summary>
            public string module { get; private set; }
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
        public override void OnActionExecuting(System.Web.Http.Controllers.HttpActionContext filterContext)
        {
            // A new info object is built on every request, and the channel id is copied out so
            // derived filters can use it.
            filterContextInfo = new ApiFilterContextInfo(filterContext);
            WebInfoChannelTypeId = filterContextInfo.webInfoChannelTypeId;
            // The host is lowercased before lookup. A matching domain-list entry overrides the
            // webId argument: if the host maps to site 5, site 5 is used even when the action was
            // given webId 9.
            string domainName = IPUrlHelper.GetAuthorityUrl().ToLower();
            Dictionary<string, KeyValuePair<long, string>> yumings = WebInfoManager.GetFilterYuMingList();
            long tempWebId = filterContextInfo.webId;
            if (yumings.ContainsKey(domainName))
            {
                tempWebId = yumings[domainName].Key;
            }
            // When no site is found, the id falls back to 0 and both paths to empty strings, so
            // readers always find all three items defined.
            var WebInfoModel = WebInfoManager.GetModelbyCacheId(tempWebId);
            if (WebInfoModel != null)
            {
                this.WebInfoId = WebInfoModel.ID;
                // Both the prefixed property key and the plain "WebInfoId", "WebInfoWebPath" and
                // "WebInfoSysPath" keys are written.
                HttpContext.Current.Items["WebInfoId"] = WebInfoModel.ID;
                HttpContext.Current.Items["WebInfoWebPath"] = WebInfoModel.WebPath;
                HttpContext.Current.Items["WebInfoSysPath"] = WebInfoModel.SysPath;
            }
            else
            {
                this.WebInfoId = 0;
                HttpContext.Current.Items["WebInfoId"] = 0;
                HttpContext.Current.Items["WebInfoWebPath"] = "";
                HttpContext.Current.Items["WebInfoSysPath"] = "";
            }
        }

        /// <summary>
        /// 在执行操作方法之后由 ASP.NET MVC 框架调用。
        /// </summary>
        /// <param name="actionExecutedContext">操作执行的上下文。</param>
        public override void OnActionExecuted(System.Web.Http.Filters.HttpActionExecutedContext actionExecutedContext)
        {
            Exception exception = actionExecutedContext.Exception;
        }
        #endregion


    }
}
