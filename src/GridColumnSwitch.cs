/*
 * Describes a toggle-switch column: the common column settings plus a controller, URL and
 * condition string, reported as the Switch column type. Both constructors force centered alignment
 * and a non-key column. They differ only in whether Controller is supplied or left at Manager.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 表格开关按钮
    /// </summary>
    public class GridColumnSwitch : Lanravia.GridColumnBase
    {
        /// <summary>
        /// 获取 列信息 类型
        /// </summary>
        public override Lanravia.Enum.GridColumnType GetColumnType()
        {
            return Lanravia.Enum.GridColumnType.Switch;
        }

        public string Controller { get; set; } = "Manager";

        /// <summary>
        /// 链接类型需要
        /// </summary>
        private string _Url = string.Empty;

        /// <summary>
        ///  链接类型需要
        /// </summary>
        public string Url
        {
            get { return _Url; }
            protected set { _Url = value; }
        }

        /// <summary>
        /// 按钮样式 
        /// </summary>
        private string _className = string.Empty;

        /// <summary>
        /// 按钮样式
        /// </summary>
        public string className
        {
            get { return _className; }
            protected set { _className = value; }
        }

        /// <summary>
        /// 表示式
        /// </summary>
        private string _ifStr = string.Empty;

        /// <summary>
        /// 表示式
        /// </summary>
        public string ifStr
        {
            get { return _ifStr; }
            protected set { _ifStr = value; }
        }
        /// <summary>
        /// 开关控制
        /// </summary>
        public GridColumnSwitch(string controller, string displayName,
            string Name, GridServiceFun serviceFun, string url, string _ifStr = "",
            bool sorTable = false, int Width = 60, bool Hide = false)
        {
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            // Alignment and pk are not parameters: a switch column built here is always centered
            // and never the key column.
            this.align = "center";
            this.width = Width;
            this.hide = Hide;
            this.pk = false;
            // The controller is copied exactly as passed, including null.
            this.Controller = controller;
            this.Url = url;
            this.ifStr = _ifStr;
            this.ServiceFun = serviceFun;
        }
        /// <summary>
        /// Example: new GridColumnSwitch("Enabled", "enabled", fun, url) gives width 60, not
        /// sortable, shown, Controller Manager and an empty condition.
        /// </summary>
        public GridColumnSwitch(string displayName,
            string Name, GridServiceFun serviceFun, string url, string _ifStr = "",
            bool sorTable = false, int Width = 60, bool Hide = false)
        {
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = "center";
            this.width = Width;
            this.hide = Hide;
            this.pk = false;
            this.Url = url;
            this.ifStr = _ifStr;
            this.ServiceFun = serviceFun;
        }
    }
}
