/*
 * Options for a chart's y axis, serialized with Newtonsoft.Json; show defaults to true and type
 * defaults to YAxisType.value.
 */
using System;
using System.Web;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// The type property is written by StringEnumConverter as its enum name, such as "value", not
    /// as a number.
    /// </summary>
    [Serializable]
    public class YAxis
    {
        /// <summary>
        /// 是否显示y轴，默认true
        /// </summary>
        public bool show { get; set; } = true;

        /// <summary>
        /// 轴线类型, 
        /// 1.value 数值轴，适用于连续数据。
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public YAxisType type { get; set; } = YAxisType.value;
    }

}
