using System.ComponentModel;
namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// Legend组件 图例的类型。
    /// </summary>
    public enum LegendType
    {
        /// <summary>
        /// 普通图例
        /// </summary>
        [Description("普通图例")]
        plain,
        /// <summary>
        /// 可滚动翻页的图例
        /// </summary>
        [Description("可滚动翻页的图例")]
        scroll
    }
}
