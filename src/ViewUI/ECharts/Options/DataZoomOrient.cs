namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// DataZoom组件 布局方式的类型
    /// </summary>
    public enum DataZoomOrient
    {
        /// <summary>
        /// 水平
        /// </summary>
        horizontal,
        /// <summary>
        /// 垂直
        /// </summary>
        vertical
    }
}
