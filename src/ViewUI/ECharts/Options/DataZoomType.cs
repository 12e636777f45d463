namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// DataZoom组件 类型
    /// </summary>
    public enum DataZoomType
    {
        /// <summary>
        /// 内置型
        /// </summary>
        inside,
        /// <summary>
        /// 滑动条型
        /// </summary>
        slider
    }
}
