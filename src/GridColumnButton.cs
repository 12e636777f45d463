/*
 * Describes a grid column whose cells render as buttons. Besides the common column settings, it
 * carries the button kind, controller, URL, CSS class name and a condition string. Its eight
 * constructors come in pairs, one taking a controller and one without; those without leave
 * Controller at Manager whatever the button kind. The pairs differ only in which parameter comes
 * first after ifStr, so a positional call picks its overload by the type of the argument in that
 * slot. Button columns default to centered alignment and a width of 60, unlike the base column
 * defaults.
 */
using System;

namespace Lanravia
{
    public class GridColumnButton : Lanravia.GridColumnBase
    {
        /// <summary>
        /// Link is only the field's starting value; every constructor overwrites it with the kind
        /// passed in.
        /// </summary>
        private Lanravia.Enum.GridColumnButtonType _ColumnButtonType = Enum.GridColumnButtonType.Link;

        public Lanravia.Enum.GridColumnButtonType ColumnButtonType
        {
            get { return _ColumnButtonType; }
            // Protected setters on kind, URL, class name and condition fix these once construction
            // ends, while Controller stays publicly settable.
            protected set { _ColumnButtonType = value; }
        }

        /// <summary>
        /// Unlike GridButton, no constructor here switches the controller based on the button kind.
        /// </summary>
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
            // Holds whatever condition text the caller supplied; this class only stores it and
            // never evaluates it.
            get { return _ifStr; }
            protected set { _ifStr = value; }
        }

        /// <summary>
        /// 获取 列信息 类型
        /// </summary>
        public override Lanravia.Enum.GridColumnType GetColumnType()
        {
            return Lanravia.Enum.GridColumnType.Button;
        }

        /// <summary>
        /// Everything after url is optional: ifStr defaults to empty, sortable to false, align to
        /// center, width to 60, and hide and pk to false.
        /// </summary>
        public GridColumnButton(string controller, Lanravia.Enum.GridColumnButtonType columnButtonType, string displayName,
            string Name,
             GridServiceFun serviceFun, string className, string url, string _ifStr = "",
            bool sorTable = false, string Align = "center", int Width = 60, bool Hide = false, bool isPK = false)
        {
            // Assignment order does not matter here, because each setter just stores its value and
            // nothing reads one property while setting another.
            ColumnButtonType = columnButtonType;
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = Align;
            this.width = Width;
            this.hide = Hide;
            this.pk = isPK;
            this.Controller = controller;
            // Url is stored as given; this class does not combine it with Controller.
            this.Url = url;
            this.className = className;
            // Inside these constructors the parameter _ifStr hides the field of the same name, so
            // this line copies the argument through the property rather than reading the field.
            this.ifStr = _ifStr;
            this.ServiceFun = serviceFun;
        }

        /// <summary>
        /// Same as the previous overload, but Controller stays at Manager.
        /// </summary>
        public GridColumnButton(  Lanravia.Enum.GridColumnButtonType columnButtonType, string displayName,
            string Name,
             GridServiceFun serviceFun, string className, string url, string _ifStr = "",
            bool sorTable = false, string Align = "center", int Width = 60, bool Hide = false, bool isPK = false)
        {
            ColumnButtonType = columnButtonType;
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = Align;
            this.width = Width;
            this.hide = Hide;
            this.pk = isPK;
            this.Url = url;
            this.className = className;
            this.ifStr = _ifStr;
            this.ServiceFun = serviceFun;
        }

        /// <summary>
        /// Width is required and sits right after ifStr, so a call such as (controller, kind,
        /// caption, name, fun, cls, url, "", 80) lands here with width 80 and align center.
        /// </summary>
        public GridColumnButton(string controller, Lanravia.Enum.GridColumnButtonType columnButtonType, string displayName,
            string Name,
            GridServiceFun serviceFun, string className, string url, string _ifStr,
            int Width, string Align = "center", bool sorTable = false, bool Hide = false, bool isPK = false)
        {
            ColumnButtonType = columnButtonType;
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = Align;
            this.width = Width;
            this.hide = Hide;
            this.pk = isPK;
            this.Controller = controller;
            this.Url = url;
            this.className = className;
            this.ifStr = _ifStr;
            this.ServiceFun = serviceFun;
        }

        /// <summary>
        /// Controller-less twin of the width-first overload.
        /// </summary>
        public GridColumnButton(Lanravia.Enum.GridColumnButtonType columnButtonType, string displayName,
            string Name,
           GridServiceFun serviceFun, string className, string url, string _ifStr,
            int Width, string Align = "center", bool sorTable = false, bool Hide = false, bool isPK = false)
        {
            ColumnButtonType = columnButtonType;
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = Align;
            this.width = Width;
            this.hide = Hide;
            this.pk = isPK;
            this.Url = url;
            this.className = className;
            this.ifStr = _ifStr;
            this.ServiceFun = serviceFun;
        }


        /// <summary>
        /// Align is required and comes first after ifStr; a call ending (..., url, "", "right")
        /// gets right alignment with width 60.
        /// </summary>
        public GridColumnButton(string controller, Lanravia.Enum.GridColumnButtonType columnButtonType, string displayName, string Name,
            GridServiceFun serviceFun, string className, string url, string _ifStr,
             string Align, int Width = 60, bool sorTable = false, bool Hide = false, bool isPK = false)
        {
            ColumnButtonType = columnButtonType;
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = Align;
            this.width = Width;
            this.hide = Hide;
            this.pk = isPK;
            this.Controller = controller;
            this.Url = url;
            this.className = className;
            this.ifStr = _ifStr;
            this.ServiceFun = serviceFun;
        }

        /// <summary>
        /// Controller-less twin of the align-first overload.
        /// </summary>
        public GridColumnButton(Lanravia.Enum.GridColumnButtonType columnButtonType, string displayName, string Name,
            GridServiceFun serviceFun, string className, string url, string _ifStr,
             string Align, int Width = 60, bool sorTable = false, bool Hide = false, bool isPK = false)
        {
            ColumnButtonType = columnButtonType;
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = Align;
            this.width = Width;
            this.hide = Hide;
            this.pk = isPK;
            this.Url = url;
            this.className = className;
            this.ifStr = _ifStr;
            this.ServiceFun = serviceFun;
        }
        /// <summary>
        /// Sortable is required right after ifStr; align and width come last here and still default
        /// to center and 60.
        /// </summary>
        public GridColumnButton(string controller, Lanravia.Enum.GridColumnButtonType columnButtonType, string displayName,
            string Name,
             GridServiceFun serviceFun, string className, string url, string _ifStr, bool sorTable,
             bool Hide = false, bool isPK = false,
            string Align = "center", int Width = 60)
        {
            ColumnButtonType = columnButtonType;
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = Align;
            this.width = Width;
            this.hide = Hide;
            this.pk = isPK;
            this.Controller = controller;
            this.Url = url;
            this.className = className;
            this.ifStr = _ifStr;
            this.ServiceFun = serviceFun;
        }
        /// <summary>
        /// Controller-less twin of the sortable-first overload; as with every overload lacking a
        /// controller, Controller stays Manager.
        /// </summary>
        public GridColumnButton(Lanravia.Enum.GridColumnButtonType columnButtonType, string displayName,
            string Name,
             GridServiceFun serviceFun, string className, string url, string _ifStr, bool sorTable,
             bool Hide = false, bool isPK = false,
            string Align = "center", int Width = 60)
        {
            ColumnButtonType = columnButtonType;
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = Align;
            this.width = Width;
            this.hide = Hide;
            this.pk = isPK;
            this.Url = url;
            this.className = className;
            this.ifStr = _ifStr;
            this.ServiceFun = serviceFun;
        }

    }
}
