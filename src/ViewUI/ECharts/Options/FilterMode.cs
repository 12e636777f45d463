namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// DataZoom组件 数据的过滤模式
    /// </summary>
    public enum FilterMode
    {
        /// <summary>
        /// 'filter':当前数据窗口外的数据，被过滤掉。如果设置了 minValueSpan 或 maxValueSpan，这时候窗口大小（即宽度）会发生变化，对应的滚动区域会产生联动. 会导致在 xAxis 过滤上，y 轴的最大最小值也改变，以及在 yAxis 窗口上，x 轴的最大最小值也改变。 如果在具有三个数值轴（例如直角坐标系中的 xAxis0、yAxis0、yAxis1）的图表中某个轴（例如 xAxis0）上设置了 filterMode: 'filter'，则其他轴（例如 yAxis0 和 yAxis1）的数据窗口外的数据会被过滤掉。
        /// </summary>
        filter,
        /// <summary>
        /// 'weakFilter':如果一个数据在任意一个维度的数值落在数据窗口之外，则该数据被过滤掉。如果设置了上述两个 minValueSpan 或 maxValueSpan，这时候窗口大小（即宽度）会发生变化，对应的滚动区域会产生联动。如果在具有三个数值轴（例如直角坐标系中的 xAxis0、yAxis0、yAxis1）的图表中某个轴（例如 xAxis0）上设置了 filterMode: 'weakFilter'，则其他轴（例如 yAxis0 和 yAxis1）的数据窗口外的数据会被过滤掉。
        /// </summary>
        weakFilter,
        /// <summary>
        /// 'empty':当前数据窗口外的数据，被设置为空。即不会影响其他轴的数据范围。如果设置了 minValueSpan 或 maxValueSpan，这时候窗口大小（即宽度）会发生变化，对应的滚动区域会产生联动。但凡是某个数据在任意维度上超出数据窗口（数值轴上的最大最小值），则整个数据都会被隐藏起来。'empty'模式常用来使得被过滤掉的数据不影响其他维度的最大最小值。使用这个过滤模式时，对于被窗口外的图形化元素，如果含有文本标签，建议用 label.emphasis.disabled 属性禁止视觉引导。
        /// </summary>
        empty,
        /// <summary>
        /// 'none':不过滤数据，只改变数轴范围。
        /// </summary>
        none
    }
}
