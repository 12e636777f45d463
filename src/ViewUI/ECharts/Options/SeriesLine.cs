using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 序列
    /// </summary>
    [Serializable]
    public class SeriesLine : Series
    {
        /// <summary>
        /// 序列类型
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public override SeriesType type { get; }
        /// <summary>
        /// 区域样式
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public AreaStyle areaStyle { get; set; }
    }
}
