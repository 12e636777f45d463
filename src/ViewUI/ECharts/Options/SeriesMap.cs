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
    public class SeriesMap : Series
    {
        /// <summary>
        /// 序列类型
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public override SeriesType type { get; } = SeriesType.map;
        /// <summary>
        /// geo组件的索引号
        /// </summary>
        public int geoIndex { get; set; }
        /// <summary>
        /// 选项模式
        /// </summary>
        public bool selectedMode { get; set; }
        /// <summary>
        /// 序列数据
        /// </summary>
        public List<SeriesMapData> data { get; set; }
    }

    /// <summary>
    /// 序列值
    /// </summary>
    [Serializable]
    public class SeriesMapData
    {
        /// <summary>
        /// 国家名字
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public object value { get; set; }
    }
}
