using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 气泡
    /// </summary>
    [Serializable]
    public class Tooltip
    {
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool show { get; set; } = true;
        /// <summary>
        /// 触发示例
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TriggerType trigger { get; set; }
        /// <summary>
        /// 提示框浮层的位置
        /// x.left：左
        /// x.center 中
        /// x.rigiht 右
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string position { get; set; }
    }
}
