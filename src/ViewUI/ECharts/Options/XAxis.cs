using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 横轴坐标轴
    /// </summary>
    [Serializable]
    public class XAxis
    {
        /// <summary>
        /// 显示类型
        /// IsCategory:Category类目型
        /// IsNumber:Value数值型
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public XAxisType type { get; set; }
        /// <summary>
        /// 是否显示标头
        /// </summary>
        public bool show { get; set; } = true;
        /// <summary>
        /// 两边是否留白
        /// </summary>
        public bool boundaryGap { get; set; } = true;
        /// <summary>
        /// 显示数据
        /// </summary>
        public List<object> data { get; set; }
    }
}
