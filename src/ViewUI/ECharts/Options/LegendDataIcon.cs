namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// Legend组件 图例项的 symbol 类型
    /// </summary>
    public enum LegendDataIcon
    {
        /// <summary>
        /// 圆形
        /// </summary>
        circle,
        /// <summary>
        /// 矩形
        /// </summary>
        rect,
        /// <summary>
        /// 圆角矩形
        /// </summary>
        roundRect,
        /// <summary>
        /// 三角形
        /// </summary>
        triangle,
        /// <summary>
        /// 菱形
        /// </summary>
        diamond,
        /// <summary>
        /// 水滴
        /// </summary>
        pin,
        /// <summary>
        /// 箭头
        /// </summary>
        arrow,
        /// <summary>
        /// 空
        /// </summary>
        none
    }
}
