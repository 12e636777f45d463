using Newtonsoft.Json;
using System;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 文本样式
    /// </summary>
    [Serializable]
    public class TextStyle
    {
        /// <summary>
        /// 颜色
        /// </summary>
        public string color { get; set; } = "#333";
        /// <summary>
        /// 字体大小
        /// </summary>
        public int fontSize { get; set; } = 12;

    }
}
