using Newtonsoft.Json;
using System;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 图形样式
    /// </summary>
    [Serializable]
    public class ItemStyle
    {
        /// <summary>
        /// 图形的颜色
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string color { get; set; }
        /// <summary>
        /// 图表的透明度
        /// </summary>
        public decimal opacity { get; set; } = 1;
        /// <summary>
        /// 描边颜色
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string borderColor { get; set; } = "#000";
        /// <summary>
        /// 描边线宽
        /// </summary>
        public int borderWidth { get; set; }
        /// <summary>
        /// 描边类型
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public BorderType borderType { get; set; }
    }
}
