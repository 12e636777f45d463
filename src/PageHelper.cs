/*
 * Builds page SEO metadata from caller values, filling gaps from the site's cached settings, and
 * exposes a site reachability check as an extension.
 */
namespace Lanravia
{
    /// <summary>
    /// 页面帮助类
    /// </summary>
    public static class PageHelper
    {
        /// <summary>
        /// 获取页面SEO信息，关键字和描述为空时取网站的设置
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <param name="title">标题</param>
        /// <param name="key">关键字</param>
        /// <param name="des">描述</param>
        public static CustomHtmlMeta GetHtmlMeta(long webId, string title, string key = "", string des = "")
        {
            // Null inputs become empty strings so the result never holds null; if no site is
            // found, these values are returned as they are.
            var meta = new CustomHtmlMeta { Title = title ?? "", Keywords = key ?? "", Description = des ?? "" };
            WebInfo web = WebInfoManager.GetModelbyCacheId(webId);
            if (web != null)
            {
                if (!string.IsNullOrWhiteSpace(web.Title))
                {
                    // With site title "Site", page title "About" becomes "About - Site", and a
                    // blank page title becomes "Site".
                    meta.Title = string.IsNullOrWhiteSpace(meta.Title) ? web.Title : meta.Title + " - " + web.Title;
                }
                if (string.IsNullOrWhiteSpace(meta.Keywords))
                {
                    // Keywords and description fall back only when blank; a given value is never
                    // combined with the site's.
                    meta.Keywords = web.seoKeywords ?? "";
                }
                if (string.IsNullOrWhiteSpace(meta.Description))
                {
                    meta.Description = web.seoDescription ?? "";
                }
            }
            return meta;
        }

        /// <summary>
        /// 检测网站是否可访问（后台系统请求）
        /// </summary>
        public static bool Check404(this WebInfo webInfo)
        {
            return WebInfoManager.Check404(webInfo);
        }
    }
}
