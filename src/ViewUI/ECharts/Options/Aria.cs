using Newtonsoft.Json;
using System;

namespace Lanravia.ViewUI.ECharts.Options
{
    /// <summary>
    /// 无障碍
    /// </summary>
    [Serializable]
    public class Aria
    {
        /// <summary>
        /// 可以通过设置 show: true 开启无障碍功能（ECharts 会给图表容器加上适当的 aria label）
        /// </summary>
        public bool show { get; set; } = true;
    }
}
