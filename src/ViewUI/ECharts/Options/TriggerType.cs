using System.ComponentModel;
namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// Tooltip组件 触发类型
    /// </summary>
    public enum TriggerType
    {
        /// <summary>
        /// 数据项图形触发
        /// </summary>
        [Description("数据项图形触发")]
        item,
        /// <summary>
        /// 坐标轴触发
        /// </summary>
        [Description("坐标轴触发")]
        axis,
        /// <summary>
        /// 什么都不触发
        /// </summary>
        [Description("什么都不触发")]
        none
    }
}
