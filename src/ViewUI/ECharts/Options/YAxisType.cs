using System.ComponentModel;
namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// yAxis组件 类型
    /// </summary>
    public enum YAxisType
    {
        /// <summary>
        /// 类目轴
        /// </summary>
        [Description("类目轴")]
        category,
        /// <summary>
        /// 数值轴
        /// </summary>
        [Description("数值轴")]
        value,
        /// <summary>
        /// 时间轴
        /// </summary>
        [Description("时间轴")]
        time,
        /// <summary>
        /// 对数轴
        /// </summary>
        [Description("对数轴")]
        log
    }
}
