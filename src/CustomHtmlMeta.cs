namespace Lanravia
{
    /// <summary>
    /// 页面SEO信息
    /// </summary>
    public class CustomHtmlMeta
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// 关键字
        /// </summary>
        public string Keywords { get; set; } = string.Empty;
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; } = string.Empty;

    }
}
