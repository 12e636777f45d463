using Newtonsoft.Json;
using System;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 区域
    /// </summary>
    [Serializable]
    public class AreaStyle
    {
        /// <summary>
        /// 图例图形的样式
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string color { get; set; } = "#000";
    }
}
