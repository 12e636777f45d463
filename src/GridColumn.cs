/*
 * Builds plain data columns for a grid, the kind that GetColumnType reports as Column. Each
 * constructor copies only some of the column settings, and whatever it leaves out keeps the
 * default from GridColumnBase. So the overload chosen decides the alignment, width and flags a
 * column ends up with.
 */
using System;

namespace Lanravia
{
    public class GridColumn : Lanravia.GridColumnBase
    {
        /// <summary>
        /// 获取 列信息 类型
        /// </summary>
        public override Lanravia.Enum.GridColumnType GetColumnType()
        {
            return Lanravia.Enum.GridColumnType.Column;
        }
        /// <summary>
        /// This is the only overload with a width default of its own: omitting Width here gives 50,
        /// whereas the overloads that take no width at all leave the base default of 30.
        /// </summary>
        public GridColumn(string displayName, string Name, GridServiceFun serviceFun, bool sorTable = false, string Align = "left", int Width = 50, bool Hide = false, bool isPK = false, string Process = "")
        {
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = Align;
            this.width = Width;
            this.hide = Hide;
            this.pk = isPK;
            this.process = Process;
            this.ServiceFun = serviceFun;
        }
        /// <summary>
        /// Leaves align at left, width at 30 and process empty.
        /// </summary>
        public GridColumn(string displayName, string Name, GridServiceFun serviceFun, bool sorTable, bool Hide, bool isPK)
        {
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.hide = Hide;
            this.pk = isPK;
            this.ServiceFun = serviceFun;
        }
        public GridColumn(string displayName, string Name, GridServiceFun serviceFun, bool sorTable, string Align, int Width, string Process)
        {
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.align = Align;
            this.width = Width;
            this.process = Process;
            this.ServiceFun = serviceFun;
        }
        /// <summary>
        /// Sets sortable and the process script; hide and pk stay false.
        /// </summary>
        public GridColumn(string displayName, string Name, GridServiceFun serviceFun, bool sorTable, string Process)
        {
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.process = Process;
            this.ServiceFun = serviceFun;
        }
        public GridColumn(string displayName, string Name, GridServiceFun serviceFun, bool sorTable, bool Hide, bool isPK, string Process)
        {
            this.display = displayName;
            this.name = Name;
            this.sortable = sorTable;
            this.hide = Hide;
            this.pk = isPK;
            this.process = Process;
            this.ServiceFun = serviceFun;
        }
        /// <summary>
        /// Example: new GridColumn("Status", "status", fun, "resulttype") yields a column that is
        /// not sortable, left-aligned, 30 wide, shown and not a key.
        /// </summary>
        public GridColumn(string displayName, string Name, GridServiceFun serviceFun, string Process)
        {
            this.display = displayName;
            this.name = Name;
            this.process = Process;
            this.ServiceFun = serviceFun;
        }

    }
}
