using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 数据缩放
    /// </summary>
    [Serializable]
    public class DataZoom
    {
        /// <summary>
        /// 类型
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DataZoomType type { get; set; }
        /// <summary>
        /// X轴序号
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<int> xAxisIndex { get; set; }
        /// <summary>
        /// Y轴序号
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<int> yAxisIndex { get; set; }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool show { get; set; } = true;
        /// <summary>
        /// 方向
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DataZoomOrient orient { get; set; }
        /// <summary>
        /// 指如何过滤窗口（数据范围）之外的数据
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public FilterMode filterMode { get; set; }
        /// <summary>
        /// 数据开始位置
        /// </summary>
        public decimal start { get; set; }
        /// <summary>
        /// 数据结束位置
        /// </summary>
        public decimal end { get; set; } = 100;
        /// <summary>
        /// 左侧位置：'auto'、百分比、像素值
        /// </summary>
        public string left { get; set; } = "auto";
        /// <summary>
        /// 上侧位置：'auto'、百分比、像素值
        /// </summary>
        public string top { get; set; } = "auto";
        /// <summary>
        /// 右侧位置：'auto'、百分比、像素值
        /// </summary>
        public string right { get; set; } = "auto";
        /// <summary>
        /// 下侧位置：'auto'、百分比、像素值
        /// </summary>
        public string bottom { get; set; } = "auto";

    }
}
