/*
 * Abstract base for chart controls that render as an HTML div plus inline script. The constructor
 * gives each instance an ID from NumberHelper.GetGuid() with hyphens removed; subclasses use it as
 * the element id and inside the echarts_{ID} variable, and ResizeScript returns a call on that
 * same variable. ID, Width, Height and Delay are JsonIgnore and only shape the markup, while
 * title, tooltip, legend, aria and dataZoom belong to the serialized options. Every setter returns
 * the instance for chaining, subclasses must implement ToString, and RequiredScript names the
 * layui and echarts scripts the page has to load.
 */
using Lanravia.Enum;
using Lanravia.ViewUI.ECharts.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Lanravia.ViewUI.ECharts
{
    /// <summary>
    /// Echart
    /// </summary>
    [Serializable]
    public abstract class ECharts : ViewUI
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        [JsonIgnore]
        public virtual string ID { get; protected set; }
        /// <summary>
        /// 宽度
        /// </summary>
        [JsonIgnore]
        public virtual string Width { get; protected set; } = "100%";
        /// <summary>
        /// 高度
        /// </summary>
        [JsonIgnore]
        public virtual string Height { get; protected set; } = "300px";
        /// <summary>
        /// 标题
        /// </summary>
        public virtual Title title { get; protected set; } = new Title();
        /// <summary>
        /// 提示
        /// </summary>
        public virtual Tooltip tooltip { get; protected set; } = new Tooltip();
        /// <summary>
        /// 图例
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public virtual Legend legend { get; protected set; } = new Legend();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ECharts()
        {
            // Hyphens are stripped so the ID can be appended to "echarts_" to form one JavaScript
            // variable name and can also serve as a plain element id.
            this.ID = NumberHelper.GetGuid().ToString().Replace("-", "");
        }

        /// <summary>
        /// 延迟
        /// </summary>
        [JsonIgnore]
        public virtual int Delay { get; protected set; }

        /// <summary>
        /// 设置延迟
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        public virtual ECharts SetDelay(int delay)
        {
            // Stored as given; subclasses compare it with zero to decide whether to emit a delayed
            // resize.
            this.Delay = delay;
            return this;
        }

        /// <summary>
        /// 设置宽度
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        public virtual ECharts SetWidth(int width)
        {
            // For example, 800 becomes "800px", and any value of zero or below becomes "100%".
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
        public virtual ECharts SetWidth(string width)
        {
            // Non-blank strings are taken verbatim, units included. Blank or null input restores
            // "100%".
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
        public virtual ECharts SetHeight(int height)
        {
            // A positive value gets a "px" suffix, so 250 gives "250px". Zero or below restores
            // the "300px" default.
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
        public virtual ECharts SetHeight(string height)
        {
            // Non-blank text replaces the height as written. Null or whitespace-only text restores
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
        public virtual ECharts SetTitle(Title title)
        {
            // Replaces the whole Title object that the property initializer created.
            this.title = title;
            return this;
        }

        /// <summary>
        /// 无障碍图表
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public virtual Aria aria { get; protected set; }
        /// <summary>
        /// 设置无障碍图表
        /// </summary>
        /// <param name="aria"></param>
        /// <returns></returns>
        public virtual ECharts SetAria(Aria aria)
        {
            // aria starts null and is marked to be skipped at its default value, so it appears in
            // the options only after it is set.
            this.aria = aria;
            return this;
        }

        /// <summary>
        /// 设置提示
        /// </summary>
        /// <param name="tooltip"></param>
        /// <returns></returns>
        public virtual ECharts SetTooltip(Tooltip tooltip)
        {
            this.tooltip = tooltip;
            return this;
        }

        /// <summary>
        /// 设置图例
        /// </summary>
        /// <param name="legend"></param>
        /// <returns></returns>
        public virtual ECharts SetLegend(Legend legend)
        {
            // The legend property is marked to be skipped at its default value, unlike title and
            // tooltip.
            this.legend = legend;
            return this;
        }

        /// <summary>
        /// 数据缩放
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public virtual IList<DataZoom> dataZoom { get; protected set; }
        /// <summary>
        /// 设置数据缩放
        /// </summary>
        /// <param name="dataZoom"></param>
        /// <returns></returns>
        public virtual ECharts SetDataZoom(List<DataZoom> dataZoom)
        {
            // The List parameter is stored in an IList property by reference, so later changes to
            // the caller's list still reach the output.
            this.dataZoom = dataZoom;
            return this;
        }

        /// <summary>
        /// 输出成字符串
        /// </summary>
        /// <returns></returns>
        public abstract override string ToString();

        /// <summary>
        /// 控件内置的脚本资源集合
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, ScriptType> RequiredScript()
        {
            // Delegates to the static method so code without an instance can get the same script
            // list.
            return ECharts.GetRequiredScripts();
        }

        /// <summary>
        /// 获取需要的资源文件
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, ScriptType> GetRequiredScripts()
        {
            // Keys are paths under LayUIContext.PublicScriptPath and values are their ScriptType.
            return new MyDictionary<string, ScriptType>()
            {
                { LayUIContext.PublicScriptPath + "js/LayUI/layui.js",ScriptType.javascript},
                { LayUIContext.PublicScriptPath + "js/echarts/echarts.min.js",ScriptType.javascript},
            };
        }

        /// <summary>
        /// 窗体变化处理字符串
        /// </summary>
        /// <returns></returns>
        public virtual string ResizeScript()
        {
            // This call only works in page script that runs after the generated code has assigned
            // echarts_{ID}; the shown subclasses declare that variable as null until the chart is
            // initialized.
            return "echarts_" + this.ID + ".resize();";
        }
    }
}
