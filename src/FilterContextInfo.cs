/*
 * Takes a snapshot of the current request's root URL, full URL, controller and action from an MVC
 * ActionExecutingContext when it is built. Setters are private, so the values cannot change
 * afterwards.
 */
using System.Web.Mvc;

namespace Lanravia
{
    /// <summary>
    /// 过滤器请求上下文信息
    /// </summary>
    public class FilterContextInfo
    {
        public FilterContextInfo(ActionExecutingContext filterContext)
        {
            domainName = Common.GetRootUrl();
            Url = IPUrlHelper.GetUrl();
            // Without an override, ToString gives the controller's full type name, such as a
            // namespace-qualified HomeController, not the route name.
            ControllerName = filterContext.Controller.ToString();
            actionName = filterContext.ActionDescriptor.ActionName;
            // The display name starts as a copy of the action name.
            displayName = actionName;
            Description = "";
        }



        /// <summary>
        /// 域名
        /// </summary>
        public string domainName { get; private set; }
        /// <summary>
        /// 当前请求的url
        /// </summary>
        public string Url { get; private set; }
        /// <summary>
        /// 当前控制器名
        /// </summary>
        public string ControllerName { get; private set; }
        /// <summary>
        /// 当前actions名字
        /// </summary>
        public string actionName { get; private set; }
        /// <summary>
        /// 当前展示名字
        /// </summary>
        public string displayName { get; private set; }
        /// <summary>
        /// 当前描述
        /// </summary>
        public string Description { get; private set; }
    }






}
