using Newtonsoft.Json;
using System;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 标签
    /// </summary>
    [Serializable]
    public class GeoLabel
    {
        /// <summary>
        /// 标签显示
        /// </summary>
        public bool show { get; set; } = true;
        /// <summary>
        /// 标签的位置
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string position { get; set; } = "inside";
        /// <summary>
        /// 标签内容的字符串模版格式
        /// 支持用 \n 换行
        /// 支持用记号 {b}  {c} {d} {@xxx},
        /// 其中{b} 表示数据名；{c} 表示数值；{d}表示百分比；{@xxx}表示数据中名为'xxx'的维度的值。
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string formatter { get; set; }
    }
}
