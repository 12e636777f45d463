using System.ComponentModel;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// Title组件
    /// </summary>
    public enum TitleAlign
    {
        /// <summary>
        /// auto
        /// </summary>
        [Description("auto")]
        auto,
        /// <summary>
        /// 左对齐
        /// </summary>
        [Description("左对齐")]
        left,
        /// <summary>
        /// 右对齐
        /// </summary>
        [Description("右对齐")]
        right,
        /// <summary>
        /// 中间对齐
        /// </summary>
        [Description("中间对齐")]
        center
    }
}
