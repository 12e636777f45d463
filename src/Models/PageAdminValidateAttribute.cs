/*
 * MVC page filter that checks admin access when the request's identity is not already
 * authenticated. It requires an enabled admin with an enabled role and installs a principal for
 * them. It can optionally require the referrer's host to match the server name, and it then checks
 * a permission key. Failures redirect rather than return a model: login problems go to the login
 * page with backUrl set to the current URL, and referrer or permission failures go to the main
 * page. Each public property reads and writes one constructor value, with ShowLog mapping to the
 * iframe flag.
 */
using Lanravia.Controllers;
using Quartz.Logging;
using System;
using System.Security.Claims;
using System.Web;
using System.Web.Mvc;

namespace Lanravia.Models
{
    /// <summary>
    /// 页面后台页面验证过滤
    /// </summary>
    public class PageAdminValidateAttribute : PageValidateAttribute
    {
        /// <summary>
        /// 是否检测Iframe
        /// </summary>
        private bool IsCheckIFrame = false;
        /// <summary>
        /// 是否检测模型
        /// </summary>
        private bool isCheckChannelType = false;
        /// <summary>
        /// The permission key passed to AdminHelper.CheckMenus. It gets a channel suffix when
        /// isCheckChannelType is set.
        /// </summary>
        private string checkKey = "";

        /// <summary>
        /// 初始化
        /// </summary>
        public PageAdminValidateAttribute(string checkKey = "", bool isCheckIFrame = true, bool isCheckChannelType = false)
        {
            // The three public properties read and write these same fields, so setting a property
            // after construction has the same effect as the constructor argument.
            this.checkKey = checkKey;
            this.IsCheckIFrame = isCheckIFrame;
            this.isCheckChannelType = isCheckChannelType;
        }
        /// <summary>
        /// 权限键（同构造参数 checkKey）
        /// </summary>
        public string RoleActionAlias { get { return checkKey; } set { checkKey = value; } }
        /// <summary>
        /// 是否检测Iframe（同构造参数 isCheckIFrame）
        /// </summary>
        public bool ShowLog { get { return IsCheckIFrame; } set { IsCheckIFrame = value; } }
        /// <summary>
        /// 权限是否按栏目区分（同构造参数 isCheckChannelType）；登录与权限键始终校验
        /// </summary>
        public bool HasValidate { get { return isCheckChannelType; } set { isCheckChannelType = value; } }
        /// <summary>
        /// 在调用操作方法之前发生。
        /// </summary>
        /// <param name="filterContext">筛选器上下文。</param>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // The base call comes first so that WebInfoChannelTypeId is filled before the
            // permission key is built. The base filter also acts only for unauthenticated
            // identities.
            base.OnActionExecuting(filterContext);
            // Requests whose identity is already authenticated skip every check in this method.
            if (!filterContext.HttpContext.User.Identity.IsAuthenticated)
            {
                var checkLoginResult = AdminHelper.CheckLogin();
                if (checkLoginResult.success == false)
                {
                    // The current URL is URL-encoded into backUrl so the login page can send the
                    // user back. Passing true ends the response, so the action does not run.
                    filterContext.HttpContext.Response.Redirect(CommonMvc.GetItemSysWebUrl("Manager", "login?backUrl=" + EncodingHelper.UrlEncode(IPUrlHelper.GetUrl())), true);
                    return;
                }
                PermissionsAdmin permissionsAdmin = checkLoginResult.content as PermissionsAdmin;
                if (permissionsAdmin == null)
                {
                    filterContext.HttpContext.Response.Redirect(CommonMvc.GetItemSysWebUrl("Manager", "login?backUrl=" + EncodingHelper.UrlEncode(IPUrlHelper.GetUrl())), true);
                    return;
                }
                // Account and role must both be enabled; a disabled role blocks an otherwise
                // enabled admin.
                if (permissionsAdmin.Status == false || permissionsAdmin.PermissionsRole == null || permissionsAdmin.PermissionsRole.Status == false)
                {
                    filterContext.HttpContext.Response.Redirect(CommonMvc.GetItemSysWebUrl("Manager", "login?backUrl=" + EncodingHelper.UrlEncode(IPUrlHelper.GetUrl())), true);
                    return;
                }
                AuthorizeIHelper.SetPrincipal(new System.Security.Claims.ClaimsPrincipal(new AuthorizeIdentity<PermissionsAdmin>(permissionsAdmin)));

                #region 系统设置-防止iframe钓鱼
                // The referrer check needs two switches: this attribute's flag and the site
                // configuration's IsCheckIFrame.
                if (IsCheckIFrame)
                {
                    if (WebConfigManager.GetConfigByCache().IsCheckIFrame)
                    {
                        // Missing server variables become empty strings rather than null.
                        string urlReferrer = filterContext.HttpContext.Request.ServerVariables["HTTP_REFERER"] ?? "";
                        string serverName = filterContext.HttpContext.Request.ServerVariables["SERVER_NAME"] ?? "";


                        try
                        {
                            // Only the host is compared, ignoring case, scheme and port. A
                            // referrer from any other host sends the user to the main page.
                            if (new Uri(urlReferrer).Host.Equals(serverName, StringComparison.OrdinalIgnoreCase) == false)
                            {
                                // No return follows, because redirecting with endResponse true
                                // ends the request here.
                                filterContext.HttpContext.Response.Redirect(CommonMvc.GetItemSysWebUrl("Manager", "main"), true);
                            }
                        }
                        catch
                        {
                            // A missing or malformed referrer makes the Uri parsing throw, which also
                            // sends the user to the main page.
                            filterContext.HttpContext.Response.Redirect(CommonMvc.GetItemSysWebUrl("Manager", "main"), true);
                        }
                    }
                }
                #endregion

                // The key is built the same way as in the API filter: checkKey "news" with channel
                // 12 gives "news_12".
                var checkMenuResult = AdminHelper.CheckMenus(permissionsAdmin, isCheckChannelType == true ? checkKey + "_" + WebInfoChannelTypeId.ToString() : checkKey);
                if (checkMenuResult.success == false)
                {
                    // A missing permission leads to the main page, not the login page.
                    filterContext.HttpContext.Response.Redirect(CommonMvc.GetItemSysWebUrl("Manager", "main"), true);
                    return;
                }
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

    }
}
