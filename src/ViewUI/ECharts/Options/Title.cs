using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 标题
    /// </summary>
    [Serializable]
    public class Title
    {
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool show { get; set; } = true;
        /// <summary>
        /// 标题
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string text { get; set; }
        /// <summary>
        /// 水平排序
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TitleAlign x { get; set; } = TitleAlign.center;
        /// <summary>
        /// 子标题
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string subtext { get; set; }
        /// <summary>
        /// 文本样式
        /// </summary>
        public TextStyle textStyle { get; set; } = new TextStyle();
        /// <summary>
        /// 距离容器上侧的距离
        /// </summary>
        public string top { get; set; } = "auto";
    }
}
