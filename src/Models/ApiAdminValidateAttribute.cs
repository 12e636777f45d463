/*
 * Web API action filter that, after the base filter has recorded the site and channel for the
 * request, requires a logged-in admin whose account and role are both enabled, then checks a
 * permission key with AdminHelper.CheckMenus. Failures stop the action by setting
 * filterContext.Response to a ResultModel sent with HTTP 200. Code 1004500 means the login is
 * invalid and carries the login URL. Code 1004501 means the permission is missing.
 */
using System;
using System.Net.Http;
using System.Web.Http.Filters;

namespace Lanravia.Models
{
    /// <summary>
    /// API后台页面验证过滤
    /// </summary>
    public class ApiAdminValidateAttribute : ApiValidateAttribute
    {
        private bool isCheckChannelType = false;
        private string checkKey = "";

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="checkKey"></param>
        /// <param name="isCheckChannelType"></param>
        public ApiAdminValidateAttribute(string checkKey = "", bool isCheckChannelType = false)
        {
            this.checkKey = checkKey;
            this.isCheckChannelType = isCheckChannelType;
        }
        /// <summary>
        /// 权限是否按栏目区分（同构造参数 isCheckChannelType）；权限键始终校验
        /// </summary>
        public bool IsHasPermissions { get { return isCheckChannelType; } set { isCheckChannelType = value; } }

        /// <summary>
        /// 在调用操作方法之前发生。
        /// </summary>
        /// <param name="filterContext">筛选器上下文。</param>
        public override void OnActionExecuting(System.Web.Http.Controllers.HttpActionContext filterContext)
        {
            // The base call must come first because it stores WebInfoChannelTypeId in the request
            // items, and the channel-specific key below reads it from there.
            base.OnActionExecuting(filterContext);

            ResultModel checkLoginResult = AdminHelper.CheckLogin();
            if (checkLoginResult.success)
            {
                PermissionsAdmin permissionsAdmin = checkLoginResult.content as PermissionsAdmin;
                // A successful login check is not enough: null content, a disabled account, a
                // missing role or a disabled role all count as an expired login.
                if (permissionsAdmin == null || permissionsAdmin.Status == false || permissionsAdmin.PermissionsRole == null || permissionsAdmin.PermissionsRole.Status == false)
                {
                    // Assigning Response stops the action from running. The status stays 200, so
                    // clients tell failure apart by the model's success flag and code.
                    filterContext.Response = filterContext.Request.CreateResponse(System.Net.HttpStatusCode.OK, new ResultModel(false, "base", 1004500, "登录失效，请重新登录！", CommonMvc.GetItemSysWebUrl("Manager", "login"), true));
                    return;
                }
                // The principal is installed before the permission check, so it is set even when
                // that check then denies access.
                AuthorizeIHelper.SetPrincipal(new System.Security.Claims.ClaimsPrincipal(new AuthorizeIdentity<PermissionsAdmin>(permissionsAdmin)));

                // Example: checkKey "news" with channel 12 gives the key "news_12", or just "news"
                // when isCheckChannelType is false. If the base filter found no channel, the key
                // ends in "_0".
                if (AdminHelper.CheckMenus(permissionsAdmin, isCheckChannelType==true? checkKey + "_" + WebInfoChannelTypeId.ToString(): checkKey).success == false)
                {
                    filterContext.Response = filterContext.Request.CreateResponse(System.Net.HttpStatusCode.OK, new ResultModel(false, "base", 1004501, "您没有权限进行该操作！", "location", false));
                    return;
                }
            }
            else
            {
                filterContext.Response = filterContext.Request.CreateResponse(System.Net.HttpStatusCode.OK, new ResultModel(false, "base", 1004500, "登录失效，请重新登录！", CommonMvc.GetItemSysWebUrl("Manager", "login"), true));
                return;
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

    }
}
