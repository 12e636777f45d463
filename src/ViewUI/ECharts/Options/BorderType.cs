namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// Series echarts线段样式
    /// </summary>
    public enum BorderType
    {
        /// <summary>
        /// 实线
        /// </summary>
        solid,
        /// <summary>
        /// 虚线
        /// </summary>
        dashed,
        /// <summary>
        /// 点虚线
        /// </summary>
        dotted,
    }
}
