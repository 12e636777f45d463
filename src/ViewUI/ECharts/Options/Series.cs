using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 序列
    /// </summary>
    [Serializable]
    public abstract class Series
    {
        /// <summary>
        /// 序列类型
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public virtual SeriesType type { get; }
        /// <summary>
        /// 序列名
        /// </summary>
        public string name { get; set; } = string.Empty;
        /// <summary>
        /// 是否平滑显示
        /// </summary>
        public bool smooth { get; set; } = true;
        /// <summary>
        /// 图形样式
        /// </summary>
        public ItemStyle itemStyle { get; set; } = new ItemStyle();
        /// <summary>
        /// 显示数据
        /// </summary>
        public virtual List<object> data { get; set; }
    }
}
