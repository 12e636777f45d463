/*
 * Holds the settings shared by every grid column kind: caption, field name, sort, hide and key
 * flags, alignment, width, a client-side process script and a server-side GridServiceFun. Derived
 * classes fill these in their constructors and identify themselves through GetColumnType.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 列表列
    /// </summary>
    public abstract class GridColumnBase
    {
        private string _display = string.Empty;
        /// <summary>
        /// Display and name have protected setters, so only derived constructors assign them;
        /// outside code can read them but not change them.
        /// </summary>
        public string display
        {
            get { return _display; }
            protected set { _display = value; }
        }

        private string _name = "";
        public string name
        {
            get { return _name; }
            protected set { _name = value; }
        }

        /// <summary>
        /// None of the shown constructors set escape, so it stays false unless assigned afterwards.
        /// </summary>
        public bool escape { get; set; }

        public bool sortable { get; set; }

        private string _align = "left";
        /// <summary>
        /// left,center,right
        /// </summary>
        public string align
        {
            get { return _align; }
            set { _align = value; }
        }

        private int _width = 30;
        public int width
        {
            get { return _width; }
            set { _width = value; }
        }

        public bool hide { get; set; }
        /// <summary>
        /// bool 是否是 主键
        /// </summary>
        public bool pk { get; set; }
        
        private string _process = "";
        /// <summary>
        /// 处理函数
        /// 
        /// function resulttype(mydate) {
        ///           switch(mydate.celldata){
        ///            case 1: return "微信&nbsp支付宝";break;
        ///            case 2:  return "微信&nbsp银联";break;
        ///            default: return "不启用";break;
        ///            }
        ///    }
        /// </summary>
        public string process
        {
            get { return _process; }
            set { _process = value; }
        }

        private GridServiceFun _ServiceFun;

        public GridServiceFun ServiceFun { get { return _ServiceFun; } set { _ServiceFun = value; } }

        /// <summary>
        /// 获取 列信息 类型
        /// </summary>
        public abstract Lanravia.Enum.GridColumnType GetColumnType();
    }

}
