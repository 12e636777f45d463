/*
 * Renders a map chart whose geography is fetched while the page loads. After document-ready the
 * script downloads geo.GeoJsonUrl with $.get, registers the response with ECharts under the name
 * geo.map, and only inside that callback builds the options, initializes the chart and applies
 * them. The fluent setters mirror the base-class ones but return Map, and add series, geo and
 * visualMap. The static properties offer GeoJSON locations that can be assigned to Geo.GeoJsonUrl.
 * GeoJsonUrl itself is JsonIgnore, so it drives the download and never appears in the options.
 */
using Lanravia.Enum;
using Lanravia.ViewUI.ECharts.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace Lanravia.ViewUI.ECharts
{
    /// <summary>
    /// 地图
    /// </summary>
    [Serializable]
    [System.ComponentModel.Description("地图")]
    public class Map : ECharts
    {
        /// <summary>
        /// 国内地图([中国地图] https://www.unpkg.com/echarts/map/)
        /// </summary>
        public static string ChinaGeoJson => "https://www.unpkg.com/echarts-map-geo/data/china.json";
        /// <summary>
        /// 国内地图([中国最新地图]以香港、澳门、台湾为单独板块地图 echarts-china-provinces本文件为GeoJSON格式，采用WGS84坐标系。精度为$2$级（百米尺度），有效期为$2024$年。包含市级行政区划数据，末级行政区划为地级市城市。经最新修订，包含海南省三沙市、儋州市。)
        /// </summary>
        public static string ChinaNewGeoJson => LayUIContext.PublicScriptPath + "js/echarts/data/map/json/china-new.json";
        /// <summary>
        /// 国外地图([世界地图，国家地图同理] https://www.unpkg.com/echarts/map/)
        /// </summary>
        public static string WorldGeoJson => "https://www.unpkg.com/echarts-map-geo/data/world.json";

        /// <summary>
        /// 序列
        /// </summary>
        public virtual List<SeriesMap> series { get; protected set; } = new List<SeriesMap>();
        /// <summary>
        /// 地理坐标系组件
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Geo geo { get; private set; } = new Geo();

        /// <summary>
        /// 构造函数
        /// </summary>
        public Map() : base()
        {
        }

        /// <summary>
        /// 设置延迟
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        public Map SetDelay(int delay)
        {
            // Delay is read in ToString, where a positive value starts a timer inside the map-data
            // callback.
            this.Delay = delay;
            return this;
        }

        /// <summary>
        /// 设置宽度
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        public Map SetWidth(int width)
        {
            // For example, 900 yields "900px". Zero or a negative value restores "100%".
            if (width > 0)
            {
                this.Width = width.ToString() + "px";
            }
            else
            {
                this.Width = "100%";
            }
            return this;
        }

        /// <summary>
        /// 设置宽度
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        public Map SetWidth(string width)
        {
            // Non-blank text is kept as written. Null or whitespace-only text restores "100%".
            if (!string.IsNullOrWhiteSpace(width))
            {
                this.Width = width;
            }
            else
            {
                this.Width = "100%";
            }
            return this;
        }

        /// <summary>
        /// 设置高度
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        public Map SetHeight(int height)
        {
            // For example, 500 yields "500px". Zero or below restores the "300px" default.
            if (height > 0)
            {
                this.Height = height.ToString() + "px";
            }
            else
            {
                this.Height = "300px";
            }
            return this;
        }

        /// <summary>
        /// 设置高度
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        public Map SetHeight(string height)
        {
            // Non-blank strings are used verbatim. Null or whitespace-only strings reset to
            // "300px".
            if (!string.IsNullOrWhiteSpace(height))
            {
                this.Height = height;
            }
            else
            {
                this.Height = "300px";
            }
            return this;
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public Map SetTitle(Title title)
        {
            // Replaces the base-class Title instance as a whole.
            this.title = title;
            return this;
        }

        /// <summary>
        /// 设置无障碍图表
        /// </summary>
        /// <param name="aria"></param>
        /// <returns></returns>
        public Map SetAria(Aria aria)
        {
            // aria stays out of the options until set, because it is null by default and marked to
            // be skipped at its default value.
            this.aria = aria;
            return this;
        }

        /// <summary>
        /// 设置提示
        /// </summary>
        /// <param name="tooltip"></param>
        /// <returns></returns>
        public Map SetTooltip(Tooltip tooltip)
        {
            // The tooltip set here is the chart-level one; Geo carries its own separate tooltip
            // property.
            this.tooltip = tooltip;
            return this;
        }

        /// <summary>
        /// 设置图例
        /// </summary>
        /// <param name="legend"></param>
        /// <returns></returns>
        public Map SetLegend(Legend legend)
        {
            // Replaces the whole legend, including its data list.
            this.legend = legend;
            return this;
        }

        /// <summary>
        /// 设置序列
        /// </summary>
        /// <param name="series"></param>
        /// <returns></returns>
        public Map SetSeries(List<SeriesMap> series)
        {
            // Replaces the whole SeriesMap list, and the caller's list is kept by reference.
            this.series = series;
            return this;
        }

        /// <summary>
        /// 设置地理坐标系组件
        /// </summary>
        /// <param name="geo"></param>
        /// <returns></returns>
        public Map SetGeo(Geo geo)
        {
            // ToString reads geo.GeoJsonUrl and geo.map directly, so geo must not be null when
            // rendering. Replacing it also changes which file is downloaded and under what name it
            // is registered.
            this.geo = geo;
            return this;
        }

        /// <summary>
        /// 视觉映射组件
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public VisualMap visualMap { get; private set; }

        /// <summary>
        /// 设置视觉映射组件
        /// </summary>
        public Map SetVisualMap(VisualMap visualMap)
        {
            // visualMap is null until this runs and is marked to be skipped at its default value,
            // so charts without one emit no visualMap key.
            this.visualMap = visualMap;
            return this;
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <returns></returns>
        public static Map Builder()
        {
            // Starts the fluent chain with a fresh ID and a default Geo whose map name is empty.
            return new Map();
        }

        /// <summary>
        /// 输出成字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The same id and echarts_{ID} scheme as the other charts, except that everything from
            // registerMap onward sits inside the $.get success callback. The map name therefore
            // exists before setOption refers to it.
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("<div id=\"" + ID + "\" style=\"width: " + Width + ";height:" + Height + ";\">")
                .AppendLine("<script language=\"javascript\" type=\"text/javascript\">")
                .AppendLine("   var echarts_" + ID + "=null;")
                .AppendLine("   $(document).ready(function () {")
                .AppendLine("       $.get( '" + geo.GeoJsonUrl + "',function(data){")
                .AppendLine("       echarts.registerMap('" + geo.map + "',data);")
                .AppendLine("      var options = " + this.Lanravia_ToJsonString() + ";")
                .AppendLine("      echarts_" + ID + " = echarts.init($('#" + ID + "')[0]);")
                .AppendLine("       echarts_" + ID + ".setOption(options);")
                .AppendLine("       $(window).resize(function(){")
                .AppendLine("           echarts_" + ID + ".resize();")
                .AppendLine("       });");
            // Because this timer starts inside the $.get callback, Delay counts from the moment
            // the map data arrives, not from document-ready.
            if (Delay > 0)
            {
                builder.Append("      setTimeout(function(){")
                    .Append("echarts_" + ID + ".resize();")
                    .AppendLine("       }," + Delay.ToString() + ");");
            }
            // The first line closes the $.get callback and the second closes the document-ready
            // handler, matching the two opening lines in reverse order.
            builder.AppendLine("     });")
                .AppendLine("   })")
                .AppendLine("</script>")
                .AppendLine("</div>");
            return builder.ToString();
        }

        /// <summary>
        /// 获取需要的资源文件
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, ScriptType> GetRequiredScripts()
        {
            // Returns the same two paths as ECharts.GetRequiredScripts and hides it when called as
            // Map.GetRequiredScripts. The instance method RequiredScript still calls the ECharts
            // version explicitly.
            return new MyDictionary<string, ScriptType>()
            {
                { LayUIContext.PublicScriptPath + "js/LayUI/layui.js",ScriptType.javascript},
                { LayUIContext.PublicScriptPath + "js/echarts/echarts.min.js",ScriptType.javascript},
            };
        }
    }
}
