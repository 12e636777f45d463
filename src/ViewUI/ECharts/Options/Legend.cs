using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 图例
    /// </summary>
    [Serializable]
    public class Legend
    {
        /// <summary>
        /// 图例组件的显示状态
        /// plain： 普通图例。缺省就是普通图例
        /// scroll：可滚动翻页
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LegendType type { get; set; }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool show { get; set; } = true;
        /// <summary>
        /// 距离容器上侧的距离
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string top { get; set; }
        /// <summary>
        /// 距离容器左侧的距离
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string left { get; set; }
        /// <summary>
        /// 距离容器右侧的距离
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string right { get; set; }
        /// <summary>
        /// 距离容器下侧的距离
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string bottom { get; set; }
        /// <summary>
        /// 文本样式
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public TextStyle textStyle { get; set; }
        /// <summary>
        /// 图例的数据数组
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<LegendData> data { get; set; } = new List<LegendData>();
    }

    /// <summary>
    /// 图例
    /// </summary>
    [Serializable]
    public class LegendData
    {
        /// <summary>
        /// 图例显示的名称
        /// </summary>
        public string name { get; set; } = string.Empty;
        /// <summary>
        /// 图形的icon类型，支持自定义
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LegendDataIcon icon { get; set; }
        /// <summary>
        /// 图例的文本样式
        /// </summary>
        public TextStyle textStyle { get; set; }
    }
}
