/*
 * Defines view models for the management pages. PublicModel carries a page title, SEO meta data,
 * extra script and CSS markup and the current site, and it builds system and API URLs under that
 * site's SysPath. AddModel and ListModel extend it with a form-item block or a content block and
 * only forward their constructors. Every helper reads WebInfo, so a model must be built with a
 * non-null site. Title and Meta are filled only through Load, which is either called directly or
 * run by the constructor that takes a title.
 */
using System.Web;
using System.Web.Mvc;
namespace Lanravia.Models
{
    /// <summary>
    /// 管理默认页
    /// </summary>
    public class ManagerDefaultController : PageController
    {
        /// <summary>
        /// 基础模型
        /// </summary>
        public class PublicModel
        {
            /// <summary>
            /// 标题
            /// </summary>
            public string Title { get; set; }
            /// <summary>
            /// Seo
            /// </summary>
            public CustomHtmlMeta Meta { get; set; }
            /// <summary>
            /// 静态文件Css等
            /// </summary>
            public HtmlString ScriptCss { get; set; }
            /// <summary>
            /// 网站信息
            /// </summary>
            public WebInfo WebInfo { get; set; }
            /// <summary>
            /// 获取系统地址
            /// </summary>
            /// <param name="url"></param>
            /// <returns></returns>
            public virtual string GetSysUrl(string url)
            {
                // Uses the fixed controller name Manager; the two-argument overload lets a page
                // target another controller under the same SysPath.
                return CommonMvc.GetSysUrl(WebInfo.SysPath, "Manager", url);
            }
            /// <summary>
            /// 获取系统地址
            /// </summary>
            /// <param name="controller"></param>
            /// <param name="url"></param>
            /// <returns></returns>
            public virtual string GetSysUrl(string controller, string url)
            {
                return CommonMvc.GetSysUrl(WebInfo.SysPath, controller, url);
            }
            /// <summary>
            /// 获取系统API地址
            /// </summary>
            /// <param name="url"></param>
            /// <returns></returns>
            public virtual string GetSysApiUrl(string url)
            {
                // API URLs default to the ApiManager controller, in the same way that GetSysUrl
                // defaults to Manager.
                return CommonMvc.GetSysApiUrl(WebInfo.SysPath, "ApiManager", url);
            }
            /// <summary>
            /// 获取系统API地址
            /// </summary>
            /// <param name="controller"></param>
            /// <param name="url"></param>
            /// <returns></returns>
            public virtual string GetSysApiUrl(string controller, string url)
            {
                return CommonMvc.GetSysApiUrl(WebInfo.SysPath, controller, url);
            }
            /// <summary>
            /// 获取主题Less
            /// </summary>
            /// <returns></returns>
            public virtual IHtmlString GetThemeLess()
            {
                // Wraps the theme text in HtmlString, so Razor writes it out without HTML-encoding
                // it.
                return new HtmlString(WebInfoManager.GetThemeLess(WebInfo));
            }
            /// <summary>
            /// Leaves Title and Meta null; call Load before the view reads them.
            /// </summary>
            public PublicModel(WebInfo web)
            {
                this.WebInfo = web;
            }
            public PublicModel(WebInfo web, string title, string key = "", string des = "")
            {
                this.WebInfo = web;
                this.Load(title, key, des);
            }
            /// <summary>
            /// 加载
            /// </summary>
            /// <param name="title"></param>
            /// <param name="key"></param>
            /// <param name="des"></param>
            public void Load(string title, string key = "", string des = "")
            {
                this.Title = title;
                // Meta is looked up by the site ID, so WebInfo must be set before Load runs; key
                // and description default to empty strings when they are left out.
                this.Meta = PageHelper.GetHtmlMeta(this.WebInfo.ID, title, key, des);
            }
        }
        /// <summary>
        /// 增加
        /// </summary>
        public class AddModel : PublicModel
        {
            /// <summary>
            /// 可视化表单项
            /// </summary>
            public HtmlString FormItemList { get; set; }

            /// <summary>
            /// Mirrors the PublicModel constructors; FormItemList stays null until the caller sets
            /// it.
            /// </summary>
            public AddModel(WebInfo w) : base(w)
            {

            }
            public AddModel(WebInfo w, string title, string key = "", string des = "") : base(w, title, key, des)
            {

            }
        }
        /// <summary>
        /// 列表
        /// </summary>
        public class ListModel : PublicModel
        {
            /// <summary>
            /// 内容
            /// </summary>
            public HtmlString Content { get; set; }
            public ListModel(WebInfo w) : base(w)
            {

            }
            public ListModel(WebInfo w, string title, string key = "", string des = "") : base(w, title, key, des)
            {

            }
        }
    }
}
