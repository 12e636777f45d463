using Lanravia.ViewUI.ECharts;
using Newtonsoft.Json;
using System;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 地理坐标系
    /// </summary>
    [Serializable]
    public class Geo
    {
        /// <summary>
        /// 地图默认显示，缺省为true
        /// </summary>
        public bool show { get; set; } = true;
        /// <summary>
        /// 使用map指定从echarts地图数据库register过来的地图名
        /// </summary>
        public string map { get; set; } = string.Empty;
        /// <summary>
        /// geo安照GeoJson数据url
        /// </summary>
        [JsonIgnore]
        public string GeoJsonUrl { get; set; }
        /// <summary>
        /// 是否开启平游或缩放
        /// </summary>
        public bool roam { get; set; } = false;
        /// <summary>
        /// 地图图形相对于默认定位方式的长宽比
        /// </summary>
        public decimal aspectScale { get; set; } = 0.75M;
        /// <summary>
        /// 当前视角的缩放比例
        /// </summary>
        public decimal zoom { get; set; } = 1;
        /// <summary>
        /// 标签
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public GeoLabel label { get; set; }
        /// <summary>
        /// 气泡
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Tooltip tooltip { get; set; }
    }
}
