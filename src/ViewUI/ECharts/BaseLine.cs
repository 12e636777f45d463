/*
 * Builds a basic ECharts line chart as an HTML fragment. The fragment is a div sized by Width and
 * Height, with an inline script that waits for jQuery's document-ready, initializes an ECharts
 * instance on that div and applies this object's JSON as its options. Each fluent setter assigns
 * one value and returns the same BaseLine, so calls chain from Builder() and end with ToString().
 * The axis and series lists sit beside the title, tooltip, legend, aria and dataZoom inherited
 * from ECharts. They reach the page only through the JSON that Lanravia_ToJsonString returns at
 * render time, so every setter has to run before ToString.
 */
using Lanravia.ViewUI.ECharts.Options;
using System;
using System.Collections.Generic;
using System.Text;

namespace Lanravia.ViewUI.ECharts
{
    /// <summary>
    /// 基础折线图
    /// </summary>
    [Serializable]
    [System.ComponentModel.Description("基础折线图")]
    public class BaseLine : ECharts
    {
        /// <summary>
        /// 横轴坐标轴
        /// </summary>
        public virtual List<XAxis> xAxis { get; protected set; } = new List<XAxis>();
        /// <summary>
        /// 纵轴坐标轴
        /// </summary>
        public virtual List<YAxis> yAxis { get; protected set; } = new List<YAxis>();
        /// <summary>
        /// 序列
        /// </summary>
        public virtual List<SeriesLine> series { get; protected set; } = new List<SeriesLine>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseLine() : base()
        {
        }

        /// <summary>
        /// 设置延迟
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        public BaseLine SetDelay(int delay)
        {
            // Delay is read only by ToString: a positive value adds one extra resize after that
            // many milliseconds, and zero or a negative value adds nothing.
            this.Delay = delay;
            return this;
        }

        /// <summary>
        /// 设置宽度
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        public BaseLine SetWidth(int width)
        {
            // A positive width becomes a pixel string, so 640 gives "640px". Zero or a negative
            // value falls back to "100%", the width ECharts starts with.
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
        public BaseLine SetWidth(string width)
        {
            // Any non-blank text is kept as written, so "50%" or "20em" pass through unchanged.
            // Null, empty or whitespace resets the width to "100%".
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
        public BaseLine SetHeight(int height)
        {
            // For example, 400 gives "400px". Zero or a negative value resets to "300px", the
            // base-class default height.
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
        public BaseLine SetHeight(string height)
        {
            // Non-blank text is used verbatim. Null or whitespace-only input resets to "300px".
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
        public BaseLine SetTitle(Title title)
        {
            // Replaces the Title instance the base class created, rather than changing its fields.
            this.title = title;
            return this;
        }

        /// <summary>
        /// 设置无障碍图表
        /// </summary>
        /// <param name="aria"></param>
        /// <returns></returns>
        public BaseLine SetAria(Aria aria)
        {
            this.aria = aria;
            return this;
        }

        /// <summary>
        /// 设置提示
        /// </summary>
        /// <param name="tooltip"></param>
        /// <returns></returns>
        public BaseLine SetTooltip(Tooltip tooltip)
        {
            this.tooltip = tooltip;
            return this;
        }

        /// <summary>
        /// 设置图例
        /// </summary>
        /// <param name="legend"></param>
        /// <returns></returns>
        public BaseLine SetLegend(Legend legend)
        {
            this.legend = legend;
            return this;
        }

        /// <summary>
        /// 设置数据缩放
        /// </summary>
        /// <param name="dataZoom"></param>
        /// <returns></returns>
        public BaseLine SetDataZoom(List<DataZoom> dataZoom)
        {
            // The list is stored by reference, so items added to it later but before ToString
            // still appear in the rendered options.
            this.dataZoom = dataZoom;
            return this;
        }

        /// <summary>
        /// 设置横轴坐标轴
        /// </summary>
        /// <param name="xAxes"></param>
        /// <returns></returns>
        public virtual BaseLine SetxAxis(List<XAxis> xAxes)
        {
            // Replaces the whole axis list instead of appending to it; the caller's list object is
            // kept.
            this.xAxis = xAxes;
            return this;
        }

        /// <summary>
        /// 设置纵轴坐标轴
        /// </summary>
        /// <param name="yAxes"></param>
        /// <returns></returns>
        public virtual BaseLine SetyAxis(List<YAxis> yAxes)
        {
            // Same replace-not-append rule as the x axes: the given list becomes the property
            // value.
            this.yAxis = yAxes;
            return this;
        }

        /// <summary>
        /// 设置序列
        /// </summary>
        /// <param name="series"></param>
        /// <returns></returns>
        public BaseLine SetSeries(List<SeriesLine> series)
        {
            // The series list is swapped wholesale; to add one series, append to the existing
            // series list instead.
            this.series = series;
            return this;
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <returns></returns>
        public static BaseLine Builder()
        {
            // Starts the fluent chain; the ECharts constructor has already assigned a fresh ID by
            // the time this returns.
            return new BaseLine();
        }

        /// <summary>
        /// 输出成字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The div id, the global variable echarts_{ID} and the jQuery selector '#ID' all come
            // from ID, so they stay linked. The window resize handler calls resize on that same
            // variable.
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("<div id=\"" + ID + "\" style=\"width: " + Width + ";height:" + Height + ";\">")
                .AppendLine("<script language=\"javascript\" type=\"text/javascript\">")
                .AppendLine("   var echarts_" + ID + "=null;")
                .AppendLine("   $(document).ready(function () {")
                .AppendLine("      var options = " + this.Lanravia_ToJsonString() + ";")
                .AppendLine("      echarts_" + ID + " = echarts.init($('#" + ID + "')[0]);")
                .AppendLine("       echarts_" + ID + ".setOption(options);")
                .AppendLine("       $(window).resize(function(){")
                .AppendLine("           echarts_" + ID + ".resize();")
                .AppendLine("       });");
            // Schedules one resize after Delay milliseconds, on top of the window-resize handler.
            // This lets the chart pick up a container size that changes after initialization.
            if (Delay > 0)
            {
                builder.Append("      setTimeout(function(){")
                    .Append("echarts_" + ID + ".resize();")
                    .AppendLine("       }," + Delay.ToString() + ");");
            }
            // Closes the document-ready callback, then the script, then the div. The script
            // therefore sits inside the very div it looks up.
            builder.AppendLine("   })")
                .AppendLine("</script>")
                .AppendLine("</div>");
            return builder.ToString();
        }
    }
}
