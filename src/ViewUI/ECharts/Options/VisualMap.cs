using Newtonsoft.Json;
using System;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 视觉映射组件
    /// </summary>
    [Serializable]
    public class VisualMap
    {
        /// <summary>
        /// 指定 visualMap 组件的取值的最小值
        /// </summary>
        public decimal min { get; set; }
        /// <summary>
        /// visualMap 组件的取值的最大值
        /// </summary>
        public decimal max { get; set; } = 2147483647;
        /// <summary>
        /// 指定取哪个系列的数据
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int[] seriesIndex { get; set; }
        /// <summary>
        /// 两端的文本，如 ['High', 'Low']
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string[] text { get; set; } = new string[] { "High", "Low" };
        /// <summary>
        /// 是否显示拖拽用的手柄（手柄能拖拽调整选中范围）
        /// </summary>
        public bool calculable { get; set; }
        /// <summary>
        /// 定义在选中范围中的视觉元素
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public InRange inRange { get; set; }
        /// <summary>
        /// visualMap-continuous 组件的左侧位置
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string left { get; set; } = "left";
        /// <summary>
        /// visualMap-continuous 组件的上侧位置。默认自动
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string top { get; set; } = "auto";
        /// <summary>
        /// visualMap-continuous 组件的右侧位置。默认自动
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string right { get; set; } = "auto";
        /// <summary>
        /// visualMap-continuous 组件的下侧位置。默认自动
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string bottom { get; set; } = "auto";
    }

    /// <summary>
    /// 定义在选中范围中的视觉元素
    /// </summary>
    [Serializable]
    public class InRange
    {
        /// <summary>
        /// 定义在选中范围中的视觉元素
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string[] color { get; set; }
        /// <summary>
        /// 选中范围中的色彩的透明度，在定义了 color 时可用
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public decimal[] colorAlpha { get; set; }
        /// <summary>
        /// 选中范围中的透明度（图形和文字）
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public decimal[] opacity { get; set; }
        /// <summary>
        /// 选中范围中色彩的亮度，在定义了 color 时可用
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public decimal[] colorLightness { get; set; }
        /// <summary>
        /// 选中范围中色彩的饱和度，在定义了 color 时可用
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public decimal[] colorSaturation { get; set; }
        /// <summary>
        /// 选中范围中色彩的色调，在定义了 color 时可用
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public decimal[] colorHue { get; set; }
        /// <summary>
        /// 选中范围中的标记图形
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string[] symbol { get; set; }
        /// <summary>
        /// 选中范围中的标记大小
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public decimal[] symbolSize { get; set; }
    }
}
