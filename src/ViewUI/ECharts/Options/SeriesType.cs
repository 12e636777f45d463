using System.ComponentModel;
namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 报表类型
    /// </summary>
    public enum SeriesType
    {
        /// <summary>
        /// 折线/面积图
        /// </summary>
        [Description("折线/面积图")]
        line,
        /// <summary>
        /// 地图
        /// </summary>
        [Description("地图")]
        map
    }
}
