/*
 * Builds the settings objects behind list pages: an extension of the generic grid builder, a
 * tree-table settings class, and several form controls that check posted values and emit jQuery
 * snippets to read them. The grid and tree-table methods change a column, button or search list
 * held on the instance and return that same instance, so calls chain and the list order follows
 * the call order. Each control class passes DoNetControl.Default to the ControlBase constructor
 * and then overwrites doNetControl with its own kind. The JSON-based CheckValue methods catch
 * parse errors and report false. ChosenListDisable also keeps a mode field that SetParam switches
 * and CheckValue reads, so the last SetParam overload called decides how a value is checked.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace Lanravia
{

    public abstract partial class UIContextBase
    {

        public partial class FlexiGrid<T> : UIContextBase.FlexiGrid where T : class
        {
            #region GridColumn
            /// <summary>
            /// 添加列-数据字段（自定义控制器）
            /// </summary>
            /// <param name="controller">控制器</param>
            /// <param name="columnButtonType">按钮样式</param>
            /// <param name="displayName">显示名称</param>
            /// <param name="Name">数据传递</param>
            /// <param name="serviceFun">数据方法</param>
            /// <param name="className">样式class</param>
            /// <param name="url">规定的URL</param>
            /// <param name="_ifStr">if条件</param>
            /// <param name="sorTable">排序开关</param>
            /// <param name="Align">对齐方式</param>
            /// <param name="Width">列宽</param>
            /// <param name="Hide">是否隐藏</param>
            /// <param name="isPK">是否是关联字段(PK)</param>
            public UIContextBase.FlexiGrid<T> AddGridColumnButton(string controller, GridColumnButtonType columnButtonType, string displayName, string Name, GridServiceFun.ServiceExeFun<T> serviceFun, string className, string url, string _ifStr = "", bool sorTable = false, string Align = "center", Int32 Width = 60, bool Hide = false, bool isPK = false)
            {
                // The column list is created on first use, so a grid whose GridColumnList was
                // never set, or was set to null, still accepts columns. The new column is appended
                // after any existing ones, and returning this lets calls chain.
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                // The typed serviceFun delegate is wrapped in a GridServiceFun before it reaches
                // the column, and the explicit controller goes straight to the GridColumnButton
                // constructor.
                this.GridColumnList.Lanravia_AddNotNull(new GridColumnButton(controller, columnButtonType, displayName, Name, new GridServiceFun(serviceFun), className, url, _ifStr, sorTable, Align, Width, Hide, isPK));
                return this;
            }

            /// <summary>
            /// 添加列-数据字段
            /// </summary>
            /// <param name="columnButtonType">按钮样式</param>
            /// <param name="displayName">显示名称</param>
            /// <param name="Name">数据传递</param>
            /// <param name="serviceFun">数据方法</param>
            /// <param name="className">样式class</param>
            /// <param name="url">规定的URL</param>
            /// <param name="_ifStr">if条件</param>
            /// <param name="sorTable">排序开关</param>
            /// <param name="Align">对齐方式</param>
            /// <param name="Width">列宽</param>
            /// <param name="Hide">是否隐藏</param>
            /// <param name="isPK">是否是关联字段(PK)</param>
            public UIContextBase.FlexiGrid<T> AddGridColumnButton(GridColumnButtonType columnButtonType, string displayName, string Name, GridServiceFun.ServiceExeFun<T> serviceFun, string className, string url, string _ifStr = "", bool sorTable = false, string Align = "center", Int32 Width = 60, bool Hide = false, bool isPK = false)
            {
                // Same lazy creation as the controller overload. Only the constructor call below
                // differs.
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                // No controller is passed here, so the choice is left to the GridColumnButton
                // constructor. Align defaults to "center" and Width to 60, so a call with only the
                // required arguments gets a centred button column 60 wide.
                this.GridColumnList.Lanravia_AddNotNull(new GridColumnButton(columnButtonType, displayName, Name, new GridServiceFun(serviceFun), className, url, _ifStr, sorTable, Align, Width, Hide, isPK));
                return this;
            }

            /// <summary>
            /// 添加状态列（自定义控制器）
            /// </summary>
            /// <param name="controller">控制器</param>
            /// <param name="displayName">显示名称</param>
            /// <param name="Name">数据传递</param>
            /// <param name="serviceFun">数据方法</param>
            /// <param name="url">规定的URL</param>
            /// <param name="_ifStr">if条件</param>
            /// <param name="sorTable">排序开关</param>
            /// <param name="Width">列宽</param>
            /// <param name="Hide">是否隐藏</param>
            /// <param name="orderBy">数据库的排序字段</param>
            public UIContextBase.FlexiGrid<T> AddGridColumnSwitch(string controller, string displayName, string Name, GridServiceFun.ServiceExeFun<T> serviceFun, string url, string _ifStr = "", bool sorTable = false, Int32 Width = 60, bool Hide = false, Expression<Func<T, object>> orderBy = null)
            {
                // AddGridColumnOrder runs first with the column name and the optional orderBy
                // expression, which is null when the caller gives none. The column itself is added
                // only afterwards.
                AddGridColumnOrder(Name, orderBy);
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                // Unlike button columns, switch columns take no className or Align. The
                // constructor gets the wrapped service function, url, condition string, sort flag,
                // width and hide flag.
                this.GridColumnList.Lanravia_AddNotNull(new GridColumnSwitch(controller, displayName, Name, new GridServiceFun(serviceFun), url, _ifStr, sorTable, Width, Hide));
                return this;
            }

            /// <summary>
            /// 添加状态列
            /// </summary>
            /// <param name="displayName">显示名称</param>
            /// <param name="Name">数据传递</param>
            /// <param name="serviceFun">数据方法</param>
            /// <param name="url">规定的URL</param>
            /// <param name="_ifStr">if条件</param>
            /// <param name="sorTable">排序开关</param>
            /// <param name="Width">列宽</param>
            /// <param name="Hide">是否隐藏</param>
            /// <param name="orderBy">数据库的排序字段</param>
            public UIContextBase.FlexiGrid<T> AddGridColumnSwitch(string displayName, string Name, GridServiceFun.ServiceExeFun<T> serviceFun, string url, string _ifStr = "", bool sorTable = false, Int32 Width = 60, bool Hide = false, Expression<Func<T, object>> orderBy = null)
            {
                // Same order as the controller overload: AddGridColumnOrder first, then the
                // column.
                AddGridColumnOrder(Name, orderBy);
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                // Without a controller argument, the controller choice is left to the
                // GridColumnSwitch constructor.
                this.GridColumnList.Lanravia_AddNotNull(new GridColumnSwitch(displayName, Name, new GridServiceFun(serviceFun), url, _ifStr, sorTable, Width, Hide));
                return this;
            }
            #endregion

            #region GridButton

            /// <summary>
            /// 添加表格按钮（自定义控制器）
            /// </summary>
            /// <param name="controller">控制器</param>
            /// <param name="GridButtonType">按钮类型</param>
            /// <param name="Name">按钮名</param>
            /// <param name="displayName">显示名</param>
            /// <param name="url">规定的URL</param>
            /// <param name="bgClass">图标class</param>
            /// <param name="Separator">尾部分隔符</param>
            public UIContextBase.FlexiGrid<T> AddGridButton(string controller, GridButtonType GridButtonType, string Name, string displayName, string url, string bgClass = "", string Separator = " ")
            {
                // Toolbar buttons live in their own list, separate from columns, and the list is
                // created on first use. Each call appends one button. Separator defaults to a
                // single space.
                if (this.GridButtonList == null)
                {
                    this.GridButtonList = new List<GridButton>();
                }
                // The explicit controller goes to the GridButton constructor together with the
                // type, name, display name, url, icon class and separator.
                this.GridButtonList.Lanravia_AddNotNull(new GridButton(controller, GridButtonType, Name, displayName, url, bgClass, Separator));
                return this;
            }

            /// <summary>
            /// 添加表格按钮
            /// </summary>
            /// <param name="GridButtonType">按钮类型</param>
            /// <param name="Name">按钮名</param>
            /// <param name="displayName">显示名</param>
            /// <param name="url">规定的URL</param>
            /// <param name="bgClass">图标class</param>
            /// <param name="Separator">尾部分隔符</param>
            public UIContextBase.FlexiGrid<T> AddGridButton(GridButtonType GridButtonType, string Name, string displayName, string url, string bgClass = "", string Separator = " ")
            {
                // Same lazy creation as the controller overload.
                if (this.GridButtonList == null)
                {
                    this.GridButtonList = new List<GridButton>();
                }
                // No controller is passed, so the GridButton constructor decides it.
                this.GridButtonList.Lanravia_AddNotNull(new GridButton(GridButtonType, Name, displayName, url, bgClass, Separator));
                return this;
            }

            #endregion

            #region GridSearch

            #region Single
            /// <summary>
            /// 添加搜索字段
            /// </summary>
            public UIContextBase.FlexiGrid<T> AddGridSearch(DoNetControl donetControl, bool Separator, string Name, string displayName, string strValue = "", long maxLength = 100, string Param = "", string bgClass = "")
            {
                // Search fields are kept in a third list. This overload carries an optional string
                // Param, while the next two replace it with a ChosenDisableModel list or a
                // key/value dictionary for the GridSearch constructor.
                if (this.GridSearchList == null)
                {
                    this.GridSearchList = new List<GridSearch>();
                }

                // maxLength defaults to 100 only in this overload. The two overloads below require
                // it explicitly.
                this.GridSearchList.Lanravia_AddNotNull(new GridSearch(donetControl, Separator, Name, displayName, strValue, maxLength, Param, bgClass));
                return this;
            }

            /// <summary>
            /// 添加搜索字段
            /// </summary>
            public UIContextBase.FlexiGrid<T> AddGridSearch(DoNetControl donetControl, bool Separator, string Name, string displayName, string strValue, long maxLength, IList<ChosenDisableModel> chosenDisableList, string bgClass = "")
            {
                if (this.GridSearchList == null)
                {
                    this.GridSearchList = new List<GridSearch>();
                }

                // The option list is handed to GridSearch as it is. A null list is passed on
                // unchanged.
                this.GridSearchList.Lanravia_AddNotNull(new GridSearch(donetControl, Separator, Name, displayName, strValue, maxLength, chosenDisableList, bgClass));
                return this;
            }

            /// <summary>
            /// 添加搜索字段
            /// </summary>
            public UIContextBase.FlexiGrid<T> AddGridSearch(DoNetControl donetControl, bool Separator, string Name, string displayName, string strValue, long maxLength, Dictionary<string, string> dictionaryList, string bgClass = "")
            {
                if (this.GridSearchList == null)
                {
                    this.GridSearchList = new List<GridSearch>();
                }

                // The dictionary is handed to GridSearch as it is, for a search field whose
                // choices come from key/value pairs.
                this.GridSearchList.Lanravia_AddNotNull(new GridSearch(donetControl, Separator, Name, displayName, strValue, maxLength, dictionaryList, bgClass));
                return this;
            }
            #endregion

            #endregion
        }
        /// <summary>
        /// Holds the settings for a tree-shaped table: request target (controller and url),
        /// sorting, paging, CSS class, the same column, button and search lists grids use, four
        /// translation switches, and the tree keys IdName, PidName and OpenName. Every Set method
        /// returns this, so a page can build the whole configuration in one chained expression.
        /// Nothing here validates values, so an empty url or a null list is stored exactly as
        /// given.
        /// </summary>
        public class TreeTable
        {
            #region 基础属性

            /// <summary>
            /// 此表格ID
            /// </summary>
            private string _tableId = "curtomerGrid";

            /// <summary>
            /// Holds the raw id. GetFunTableId derives the form with only letters, digits and
            /// underscores that the generated jQuery uses.
            /// </summary>
            public string tableId
            {
                get
                {
                    return _tableId;
                }
                set
                {
                    _tableId = value;
                }
            }

            /// <summary>
            /// 标题
            /// </summary>
            private string _title = string.Empty;

            public string Title
            {
                get
                {
                    return _title;
                }
                set
                {
                    _title = value;
                }
            }
            /// <summary>
            /// 布局CLASS样式
            /// </summary>
            private string _className = "flexigrid";

            /// <summary>
            /// The initial class is "flexigrid", but SetClassName() called with no argument stores
            /// "flexTreeTable", so the two paths give different classes.
            /// </summary>
            public string className
            {
                get
                {
                    return _className;
                }
                set
                {
                    _className = value;
                }
            }
            /// <summary>
            /// 控制器（默认为ApiManager）
            /// </summary>
            public string controller { get; set; } = "ApiManager";

            /// <summary>
            /// 协议
            /// </summary>
            private string _method = "Post";

            /// <summary>
            /// Defaults to "Post". SetMethod() with no argument restores that value.
            /// </summary>
            public string method
            {
                get
                {
                    return _method;
                }
                set
                {
                    _method = value;
                }
            }
            /// <summary>
            /// 返回数据的类型
            /// </summary>
            private string _dataType = "json";

            /// <summary>
            /// Defaults to "json". SetDataType() with no argument restores that value.
            /// </summary>
            public string dataType
            {
                get
                {
                    return _dataType;
                }
                set
                {
                    _dataType = value;
                }
            }
            /// <summary>
            ///构建表格的URL
            /// </summary>
            private string _url = "/";

            /// <summary>
            /// Starts as "/", but every constructor overwrites it with the url argument.
            /// </summary>
            public string url
            {
                get
                {
                    return _url;
                }
                set
                {
                    _url = value;
                }
            }
            /// <summary>
            /// 列表字段排序
            /// </summary>
            private string _sortname = "ID";

            /// <summary>
            /// sortName defaults to "ID" and pairs with sortOrderDesc, which defaults to true, so
            /// an unconfigured table sorts by ID descending.
            /// </summary>
            public string sortName
            {
                get
                {
                    return _sortname;
                }
                set
                {
                    _sortname = value;
                }
            }

            /// <summary>
            /// 列表主键
            /// </summary>
            private string _idProperty = "ID";

            /// <summary>
            /// idProperty (default "ID") is stored apart from IdName (default "id") in the tree
            /// settings below. SetIdProperty does not touch IdName, and SetIdName does not touch
            /// idProperty.
            /// </summary>
            public string idProperty
            {
                get
                {
                    return _idProperty;
                }
                set
                {
                    _idProperty = value;
                }
            }

            /// <summary>
            /// 列表字段排 是否倒序
            /// </summary>
            private bool _sortOrderDesc = true;

            public bool sortOrderDesc
            {
                get
                {
                    return _sortOrderDesc;
                }
                set
                {
                    _sortOrderDesc = value;
                }
            }
            /// <summary>
            /// 是否启用分页
            /// </summary>
            private bool _usepager = true;

            /// <summary>
            /// Paging is on unless SetUsePager(false) or this setter turns it off.
            /// </summary>
            public bool usePager
            {
                get
                {
                    return _usepager;
                }
                set
                {
                    _usepager = value;
                }
            }
            /// <summary>
            /// 表格列
            /// </summary>
            private List<GridColumnBase> _GridColumnList = new List<GridColumnBase>();

            /// <summary>
            /// The three lists start as empty instances, but their public setters and
            /// SetGridColumn, SetGridButton and SetGridSearch can replace them with null.
            /// </summary>
            public List<GridColumnBase> GridColumnList
            {
                get
                {
                    return _GridColumnList;
                }
                set
                {
                    _GridColumnList = value;
                }
            }
            /// <summary>
            /// 表格按钮
            /// </summary>
            private List<GridButton> _GridButtonList = new List<GridButton>();

            public List<GridButton> GridButtonList
            {
                get
                {
                    return _GridButtonList;
                }
                set
                {
                    _GridButtonList = value;
                }
            }
            /// <summary>
            /// 表格搜索
            /// </summary>
            private List<GridSearch> _GridSearchList = new List<GridSearch>();

            public List<GridSearch> GridSearchList
            {
                get
                {
                    return _GridSearchList;
                }
                set
                {
                    _GridSearchList = value;
                }
            }

            /// <summary>
            /// 获取语言编码
            /// </summary>
            public long Language { get; private set; }
            /// <summary>
            /// 设置语言编码
            /// </summary>
            /// <param name="lang">语言</param>
            public virtual TreeTable SetLanguage(long lang)
            {
                // Only the language code changes. The four translation switches keep their current
                // values, which are all true unless set.
                Language = lang;
                return this;
            }

            public virtual TreeTable SetLanguage(long lang, bool isListSearchTranslate, bool isListButtonTranslate, bool isListGridTranslate, bool isAlertTranslate)
            {
                // Sets the language and all four translation switches in one call, overwriting any
                // earlier single Set...Translate calls.
                Language = lang;
                ListSearchTranslate = isListSearchTranslate;
                ListButtonTranslate = isListButtonTranslate;
                ListGridTranslate = isListGridTranslate;
                AlertTranslate = isAlertTranslate;
                return this;
            }

            /// <summary>
            /// 是否对查询框标题翻译
            /// </summary>
            public bool ListSearchTranslate { get; private set; } = true;

            /// <summary>
            /// Changes only the search-label switch. The language code is left as it is.
            /// </summary>
            public virtual TreeTable SetListSearchTranslate(bool isTranslate)
            {
                ListSearchTranslate = isTranslate;
                return this;
            }

            /// <summary>
            /// 是否对按钮翻译
            /// </summary>
            public bool ListButtonTranslate { get; private set; } = true;

            /// <summary>
            /// Changes only the button switch.
            /// </summary>
            public virtual TreeTable SetListButtonTranslate(bool isTranslate)
            {
                ListButtonTranslate = isTranslate;
                return this;
            }

            /// <summary>
            /// 是否对表格标题翻译
            /// </summary>
            public bool ListGridTranslate { get; private set; } = true;

            /// <summary>
            /// Changes only the column-title switch.
            /// </summary>
            public virtual TreeTable SetListGridTranslate(bool isTranslate)
            {
                ListGridTranslate = isTranslate;
                return this;
            }

            /// <summary>
            /// 是否对弹框标题翻译
            /// </summary>
            public bool AlertTranslate { get; private set; } = true;

            /// <summary>
            /// Changes only the dialog-title switch.
            /// </summary>
            public virtual TreeTable SetAlertTranslate(bool isTranslate)
            {
                AlertTranslate = isTranslate;
                return this;
            }

            /// <summary>
            /// The single-argument constructor keeps the default controller "ApiManager". TreeTable
            /// has no parameterless constructor, so a url argument is given at creation even if it
            /// is null.
            /// </summary>
            public TreeTable(string url)
            {
                _url = url;
            }
            /// <summary>
            /// Replaces only the url and leaves controller as it is. Use the two-argument overload
            /// to change both.
            /// </summary>
            public TreeTable SetUrl(string url)
            {
                _url = url;
                return this;
            }

            public TreeTable(string controller, string url)
            {
                // Sets the controller before the url. Neither argument is checked.
                this.controller = controller;
                _url = url;
            }
            /// <summary>
            /// 设置控制器和地址
            /// </summary>
            public TreeTable SetUrl(string controller, string url)
            {
                // Overwrites both values, so a null controller replaces "ApiManager".
                this.controller = controller;
                _url = url;
                return this;
            }


            /// <summary>
            /// 设置标题
            /// </summary>
            public TreeTable SetTitle(string title)
            {
                _title = title;
                return this;
            }
            /// <summary>
            /// 设置是否启用分页
            /// </summary>
            public TreeTable SetUsePager(bool usePager = true)
            {
                _usepager = usePager;
                return this;
            }
            /// <summary>
            /// 数据排序
            /// </summary>
            public TreeTable SetOrder(string sortName = "ID", bool sortOrderDesc = true)
            {
                // Both arguments have defaults, so SetOrder() with none resets sorting to "ID"
                // descending.
                _sortname = sortName;
                _sortOrderDesc = sortOrderDesc;
                return this;
            }

            /// <summary>
            /// 设置列表主键
            /// </summary>
            public TreeTable SetIdProperty(string idProperty = "ID")
            {
                _idProperty = idProperty;
                return this;
            }
            /// <summary>
            /// 设置布局样式
            /// </summary>
            public TreeTable SetClassName(string className = "flexTreeTable")
            {
                // Note the default argument here, "flexTreeTable", differs from the field's
                // initial "flexigrid".
                _className = className;
                return this;
            }
            /// <summary>
            /// 设置提交类型
            /// </summary>
            public TreeTable SetMethod(string method = "Post")
            {
                _method = method;
                return this;
            }
            /// <summary>
            /// 设置返回类型
            /// </summary>
            public TreeTable SetDataType(string dataType = "json")
            {
                _dataType = dataType;
                return this;
            }
            /// <summary>
            /// 设置表格ID
            /// </summary>
            public TreeTable SetTableId(string tableId = "curtomerGrid")
            {
                // With no argument this restores "curtomerGrid", the same value the field starts
                // with.
                _tableId = tableId;
                return this;
            }

            private bool _isExcel = false;
            /// <summary>
            /// Off by default. SetIsExcel() with no argument also turns it off.
            /// </summary>
            public bool isExcel
            {
                get
                {
                    return _isExcel;
                }
                set
                {
                    _isExcel = value;
                }
            }
            #region GridColumn

            #region 列

            /// <summary>
            /// 设置列
            /// </summary>
            public TreeTable SetGridColumn(List<GridColumnBase> GridColList)
            {
                // The given list object is stored by reference and replaces every existing column.
                // Later Add calls append to that same object, so the caller's list sees them too.
                _GridColumnList = GridColList;
                return this;
            }

            /// <summary>
            /// 增加列
            /// </summary>
            public TreeTable AddGridColumn(List<GridColumnBase> GridColList)
            {
                // The null check covers an earlier SetGridColumn(null). A null argument adds
                // nothing but still returns this.
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                if (GridColList != null)
                {
                    _GridColumnList.AddRange(GridColList);
                }
                return this;
            }

            /// <summary>
            /// 增加列
            /// </summary>
            public TreeTable AddGridColumn(GridColumnBase GridCol)
            {
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                // Appends one column of any kind through Lanravia_AddNotNull on the current list.
                _GridColumnList.Lanravia_AddNotNull(GridCol);
                return this;
            }
            #endregion

            #region 添加按钮列 Button

            /// <summary>
            /// 设置按钮列
            /// </summary>
            public TreeTable SetGridColumnButton(List<GridColumnButton> GridColList)
            {
                // Unlike the Add overloads, this starts from a new empty list. Every earlier
                // column of any kind (data, button or switch) is dropped before the buttons are
                // added, and a null argument leaves the table with no columns.
                GridColumnList = new List<GridColumnBase>();
                if (GridColList != null)
                {
                    _GridColumnList.AddRange(GridColList);
                }
                return this;
            }

            /// <summary>
            /// 增加按钮列
            /// </summary>
            public TreeTable AddGridColumnButton(List<GridColumnButton> GridColList)
            {
                // Keeps existing columns and appends the buttons after them, in list order.
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                if (GridColList != null)
                {
                    _GridColumnList.AddRange(GridColList);
                }
                return this;
            }

            /// <summary>
            /// 增加按钮列
            /// </summary>
            public TreeTable AddGridColumnButton(GridColumnButton GridCol)
            {
                // Button columns share the one column list with data and switch columns, so
                // display order is simply insertion order across all kinds.
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                _GridColumnList.Lanravia_AddNotNull(GridCol);
                return this;
            }
            #endregion

            #region 添加开关列 switch


            /// <summary>
            /// 增加开关列
            /// </summary>
            public TreeTable AddGridColumnSwitch(List<GridColumnSwitch> GridColList)
            {
                // Appends switch columns after whatever is already in the shared column list. A
                // null argument adds nothing.
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                if (GridColList != null)
                {
                    _GridColumnList.AddRange(GridColList);
                }
                return this;
            }

            /// <summary>
            /// 增加开关列
            /// </summary>
            public TreeTable AddGridColumnSwitch(GridColumnSwitch GridCol)
            {
                // Same as the single button-column overload, for a switch column.
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                _GridColumnList.Lanravia_AddNotNull(GridCol);
                return this;
            }
            #endregion
            #endregion

            #region GridButton
            /// <summary>
            /// 设置按钮
            /// </summary>
            public TreeTable SetGridButton(List<GridButton> GridButtonList)
            {
                // Stored by reference like SetGridColumn, replacing all earlier buttons.
                _GridButtonList = GridButtonList;
                return this;
            }

            /// <summary>
            /// 增加按钮
            /// </summary>
            public TreeTable AddGridButton(List<GridButton> GridButtonList)
            {
                // Appends the given buttons in order after the existing ones with AddRange.
                _GridButtonList.AddRange(GridButtonList);
                return this;
            }

            /// <summary>
            /// 增加按钮
            /// </summary>
            public TreeTable AddGridButton(GridButton GridButton)
            {
                // Appends one button through Lanravia_AddNotNull.
                _GridButtonList.Lanravia_AddNotNull(GridButton);
                return this;
            }
            #endregion

            #region GridSearch
            /// <summary>
            /// 设置搜索
            /// </summary>
            public TreeTable SetGridSearch(List<GridSearch> flexFlexiGridSearchList)
            {
                // Stored by reference, replacing all earlier search fields.
                _GridSearchList = flexFlexiGridSearchList;
                return this;
            }

            /// <summary>
            /// 增加搜索
            /// </summary>
            public TreeTable AddGridSearch(List<GridSearch> flexFlexiGridSearchList)
            {
                // A null argument adds nothing. Otherwise the fields are appended in list order.
                if (flexFlexiGridSearchList != null)
                {
                    _GridSearchList.AddRange(flexFlexiGridSearchList);
                }

                return this;
            }
            /// <summary>
            /// 增加搜索
            /// </summary>
            public TreeTable AddGridSearch(GridSearch flexFlexiGridSearch)
            {
                // Appends one search field through Lanravia_AddNotNull.
                _GridSearchList.Lanravia_AddNotNull(flexFlexiGridSearch);
                return this;
            }
            #endregion

            #region SetIsExcel
            /// <summary>
            /// 设置是否支持从Excel导入数据
            /// </summary>
            public TreeTable SetIsExcel(bool isExcel = false)
            {
                _isExcel = isExcel;
                return this;
            }
            #endregion

            #region 获取表格ID匹配jquery
            /// <summary>
            /// 获取表格ID
            /// </summary>
            public virtual string GetFunTableId()
            {
                // Asks RegexHelper to replace each character outside a-z and 0-9 (case ignored)
                // with an underscore, so the id can serve as a selector and a script name. For
                // example, "my-grid.1" becomes "my_grid_1", while the default "curtomerGrid" stays
                // as it is.
                return RegexHelper.Replace(tableId, "[^a-z0-9]", "_", RegexOptions.IgnoreCase);
            }
            /// <summary>
            /// 获取表格ID
            /// </summary>
            public virtual string GetJqueryTableId()
            {
                // Prefixes the sanitised id with "#", for example "#my_grid_1".
                return "#" + GetFunTableId();
            }
            /// <summary>
            /// 获取$jquery对象
            /// </summary>
            public virtual string GetJqueryElement()
            {
                // Returns the text of a jQuery call, such as $("#curtomerGrid"), to embed in
                // generated scripts. The escaped quotes in the C# literal become plain double
                // quotes in the output.
                return "$(\"#" + GetFunTableId() + "\")";
            }
            #endregion
            #endregion

            #region TreeTable配置

            /// <summary>
            /// 折叠图标下标
            /// </summary>
            public int IconIndex { get; set; }

            /// <summary>
            /// 设置折叠图标的初始值
            /// </summary>
            /// <param name="iconIndex">图标下标</param>
            public TreeTable SetIconIndex(int iconIndex)
            {
                // Stored as given. No range check is made against any icon set.
                this.IconIndex = iconIndex;
                return this;
            }

            /// <summary>
            /// 查询展开项的条件
            /// </summary>
            public Func<object, bool> WhereOpen { get; set; }

            /// <summary>
            /// 设置查询展开项的条件
            /// </summary>
            public TreeTable SetWhereOpen<T>(Func<T, bool> whereOpen)
            {
                // Wraps the typed predicate so WhereOpen can take untyped rows. Each row is cast
                // to T, the method's own type parameter, so a row of another type throws
                // InvalidCastException when WhereOpen runs. A null whereOpen makes every row
                // report false.
                this.WhereOpen = (obj) => whereOpen?.Invoke((T)obj) ?? false;
                return this;
            }

            /// <summary>
            /// 只有折叠项图标可以进行展开操作
            /// </summary>
            public bool OnlyIconControl { get; set; }

            /// <summary>
            /// 设置 只有折叠项图标可以进行展开操作
            /// </summary>
            public TreeTable SetOnlyIconControl(bool onlyIconControl)
            {
                // Stored as given. This class does not read it.
                this.OnlyIconControl = onlyIconControl;
                return this;
            }
            /// <summary>
            /// TRUE:启用多级菜单组样式；FALSE：启用一级菜单子项样式
            /// </summary>
            public bool IsPidData { get; set; } = true;

            /// <summary>
            /// 设置 TRUE:启用多级菜单组样式；FALSE：启用一级菜单子项样式（仅用于TreeDataModel菜单）
            /// </summary>
            public TreeTable SetIsPidData(bool isPidData)
            {
                // Defaults to true.
                IsPidData = isPidData;
                return this;
            }
            /// <summary>
            /// 数据主键
            /// </summary>
            public string IdName { get; set; } = "id";

            public TreeTable SetIdName(string idName)
            {
                // Defaults to "id". It names the field holding each row's own key.
                IdName = idName;
                return this;
            }

            /// <summary>
            /// 数据父级
            /// </summary>
            public string PidName { get; set; } = "pid";

            public TreeTable SetPidName(string pidName)
            {
                // Defaults to "pid". It names the field holding the parent key, which pairs with
                // IdName to link rows.
                PidName = pidName;
                return this;
            }

            /// <summary>
            /// 数据是否默认展开名称
            /// </summary>
            public string OpenName { get; set; } = "Current_Open";


            public TreeTable SetOpenName(string openName)
            {
                // Defaults to "Current_Open". It names the field that says whether a row starts
                // expanded.
                OpenName = openName;
                return this;
            }
            #endregion
        }
        /// <summary>
        /// A select control whose allowed values come from one of three sources: a key/value
        /// dictionary, a list of ChosenDisableModel options with a Disabled flag, or a Param string
        /// that is evaluated into such a list. The posted value is a comma-separated set of
        /// selected values. FunMode records which source the last SetParam call chose. CheckValue
        /// reads it and, in string mode, converts Param and switches the mode on first use. The
        /// script from JsGetValue builds the same comma-separated format that CheckValue expects.
        /// </summary>
        public class ChosenListDisable : ControlBase
        {
            private FunMode _FunMode;
            public FunMode FunMode
            {
                get
                {
                    return _FunMode;
                }
                // The setter is protected, so outside code changes the mode only through the
                // SetParam overloads.
                protected set
                {
                    _FunMode = value;
                }
            }

            public ChosenListDisable(string name)
                : base(name, DoNetControl.Default)
            {
                // The base constructor gets DoNetControl.Default, and the kind is overwritten
                // here. The mode starts as String, so with no SetParam call CheckValue looks at
                // Param.
                doNetControl = DoNetControl.ChosenListDisable;
                _FunMode = FunMode.String;
            }

            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                // The option list replaces the dictionary, but Param is left as it was. Because
                // the mode is now ChosenDisableList, CheckValue does not evaluate Param again.
                ChosenDisableList = chosenDisableList;
                DictionaryList = null;
                _FunMode = FunMode.ChosenDisableList;
                return this;
            }

            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                // Dictionary mode clears both other sources, so switching to it drops any earlier
                // option list and Param.
                DictionaryList = dictionaryList;
                ChosenDisableList = null;
                Param = null;
                _FunMode = FunMode.Dictionary;
                return this;
            }

            public override ControlBase SetParam(string param)
            {
                // Param replaces the dictionary, while an earlier ChosenDisableList stays.
                // CheckValue uses that earlier list if Param is blank, and replaces it when Param
                // is not blank.
                Param = param;
                DictionaryList = null;
                _FunMode = FunMode.String;
                return this;
            }
            public override bool CheckValue(string value)
            {
                var isOk = true;
                // A null, empty or whitespace value passes in every mode, so this check never
                // rejects an empty selection.
                if (string.IsNullOrWhiteSpace(value))
                {
                    isOk = true;
                }
                else if (_FunMode == FunMode.Dictionary)
                {
                    // Each comma-separated entry must be a dictionary key, and blank entries from
                    // doubled or trailing commas are skipped. With keys "a" and "b", "a,,b" passes
                    // and "a,c" fails at "c". Entries are not trimmed, so "a, b" fails on " b".
                    if (DictionaryList != null && DictionaryList.Count > 0)
                    {
                        foreach (var item in value.Split(new[] { ',' }))
                        {
                            if (!string.IsNullOrWhiteSpace(item))
                            {
                                if (!DictionaryList.ContainsKey(item))
                                {
                                    isOk = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no dictionary entries, only a blank value could pass. Blanks were
                        // already accepted above, so any non-blank value fails here.
                        isOk = string.IsNullOrWhiteSpace(value);
                    }
                }
                else if (_FunMode == FunMode.String || _FunMode == FunMode.ChosenDisableList)
                {
                    if (_FunMode == FunMode.String)
                    {
                        // String mode turns Param into an option list through SetParam, which
                        // also switches the mode to ChosenDisableList. Later calls therefore reuse
                        // that list and do not evaluate Param again.
                        if (!string.IsNullOrWhiteSpace(Param))
                        {
                            SetParam(EvalHelper.Eval<IList<ChosenDisableModel>>(string.Empty, Param));
                        }
                    }

                    // Reached in both list-based cases: after a Param conversion, or with a list
                    // set directly.
                    if (ChosenDisableList != null && ChosenDisableList.Count > 0)
                    {
                        foreach (var item in value.Split(new[] { ',' }))
                        {
                            if (!string.IsNullOrWhiteSpace(item))
                            {
                                var bo = false;
                                foreach (var v in ChosenDisableList)
                                {
                                    // An option matches only when its Value equals the entry
                                    // exactly and it is not disabled. With options "1" and "2",
                                    // where "2" is disabled, "1" passes, "1,2" fails and "3"
                                    // fails. The first failing entry ends the scan.
                                    if (v.Value == item && !v.Disabled)
                                    {
                                        bo = true;
                                        break;
                                    }
                                }
                                if (!bo)
                                {
                                    isOk = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // As in dictionary mode, an empty or missing option list rejects every
                        // non-blank value.
                        isOk = string.IsNullOrWhiteSpace(value);
                    }
                }

                return isOk;
            }

            public override bool UpdateValue()
            {
                // Nothing is written back for this control, so it always reports success.
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                // Name.Substring removes as many leading characters as formId has, so Name
                // "form1Tags" with formId "form1" gives the key "Tags". A null formId removes
                // nothing, and a formId longer than Name makes Substring throw
                // ArgumentOutOfRangeException. The generated function joins the selected option
                // values with commas, skipping "" and "undefined", then drops the leading comma,
                // so selecting a and b yields "a,b".
                return string.Concat(
                    "\"", Name.Substring((formId ?? "").Length), "\":function(){", Environment.NewLine,
                    "    var s = \"\";", Environment.NewLine,
                    "    ", GetJqueryElement(), ".find(\"option:selected\").each(function(){", Environment.NewLine,
                    "        if ($(this).val() != \"undefined\" &&$(this).val() != \"\"){", Environment.NewLine,
                    "            s = s + \",\" +$(this).val();", Environment.NewLine,
                    "         }", Environment.NewLine,
                    "    });", Environment.NewLine,
                    "    if (s != \"\")", Environment.NewLine,
                    "    {", Environment.NewLine,
                    "        s = s.substr(1);", Environment.NewLine,
                    "    }", Environment.NewLine,
                    "    return s;", Environment.NewLine,
                    " }");
            }

            public override string JsSetDefaultValue(string value)
            {
                // Defaults are set through JsSetDefaultValues, the multi-value form, because
                // several options can be selected.
                return this.JsSetDefaultValues(value);
            }

            public static ChosenListDisable Simple(string name)
            {
                // Shorthand for the constructor, for use in chained control declarations.
                return new ChosenListDisable(name);
            }
        }
        /// <summary>
        /// A control whose value is a JSON list of entries, each with Image, SelectedImage and
        /// Texts. SetParam reads a JSON option object for image sizes and per-text limits.
        /// CheckValue then checks posted entries against those limits and the image upload type.
        /// </summary>
        public class DoubleImageAndTexts : ControlBase
        {
            /// <summary>
            /// 按原比例缩放
            /// </summary>
            public bool Scale { get; set; } = true;

            /// <summary>
            /// A null or empty list means the default single-text setup is used. See Texts.
            /// </summary>
            private List<DoubleImageAndTextsListItemOption> _Texts;

            /// <summary>
            /// Sizes stay 0 until SetParam reads a non-null option object.
            /// </summary>
            public int Width { get; set; }

            public int Height { get; set; }

            public int SelectedWidth { get; set; }

            public int SelectedHeight { get; set; }

            public bool IsCrop { get; set; }

            public List<DoubleImageAndTextsListItemOption> Texts
            {
                // When no texts are configured, the getter builds a new one-item list (title "标题",
                // single line, MaxLength 100) on every read, so changes made to that default list
                // are lost. Once SetParam supplies a non-empty list, the stored list itself is
                // returned.
                get => _Texts == null || _Texts.Count == 0 ? new List<DoubleImageAndTextsListItemOption> { new DoubleImageAndTextsListItemOption { Title = "标题", IsTextArea = false, MaxLength = 100 } } : _Texts;
            }


            public override ControlBase SetParam(string param)
            {
                // A blank param leaves every current setting untouched.
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // Any parse error is swallowed by the empty catch and leaves every setting
                        // unchanged, because assignments happen only after a successful parse.
                        var t = JsonHelper.StringToJson<DoubleImageAndTextsListOption>(param);
                        if (t != null)
                        {
                            Width = t.Width;
                            Height = t.Height;
                            Scale = t.Scale;
                            // IsCrop becomes true whenever a non-null option object is parsed. No
                            // value in the JSON controls it.
                            IsCrop = true;
                            // The selected size falls back to the normal size only when both
                            // selected dimensions are zero or negative. Width 200 and Height 100
                            // with selected 0 and 0 gives 200 by 100, while selected 150 and 0
                            // keeps 150 and 0.
                            if (t.SelectedWidth <= 0 && t.SelectedHeight <= 0)
                            {
                                SelectedWidth = Width;
                                SelectedHeight = Height;
                            }
                            else
                            {
                                SelectedWidth = t.SelectedWidth;
                                SelectedHeight = t.SelectedHeight;
                            }
                            // A null or empty Texts from the JSON is stored, and the getter then
                            // serves the default list.
                            _Texts = t.Texts;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return this;
            }

            /// <summary>
            /// Fixed to image, so every extension check in CheckValue uses the image rules.
            /// </summary>
            public readonly UploadType UploadType = UploadType.image;

            public DoubleImageAndTexts(string name)
                : base(name, DoNetControl.Default)
            {
                doNetControl = DoNetControl.DoubleImageAndTexts;
            }

            public static IList<DoubleImageAndTextsListModel> GetListValue(string val)
            {
                var list = new List<DoubleImageAndTextsListModel>();
                // Returns an empty list for blank input or when parsing throws. Otherwise the
                // result of StringToJson is returned as it is.
                if (!string.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        list = JsonHelper.StringToJson<List<DoubleImageAndTextsListModel>>(val);
                    }
                    catch (Exception)
                    {
                        list = new List<DoubleImageAndTextsListModel>();
                    }
                }
                return list;
            }

            public override bool CheckValue(string value)
            {
                var isOk = true;
                // A blank value passes without parsing.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var t = JsonHelper.StringToJson<List<DoubleImageAndTextsListModel>>(value);
                        if (t != null)
                        {
                            foreach (var m in t)
                            {
                                // Both image paths of each entry must have an extension
                                // UploadHelper accepts for the image type. The loop goes on after
                                // a failure, so all entries are visited but the result is the
                                // same.
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(m.Image)))
                                {
                                    isOk = false;
                                }

                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(m.SelectedImage)))
                                {
                                    isOk = false;
                                }

                                if (Texts != null)
                                {
                                    // Texts are compared by position, and only when the entry has
                                    // at least as many texts as are configured. An entry with
                                    // fewer texts, or none, skips the length check, and texts
                                    // beyond the configured count are not checked. With the
                                    // default limit of 100, ["abc"] passes and a first text of 101
                                    // characters fails.
                                    if (m.Texts?.Count >= Texts.Count)
                                    {
                                        for (var i = 0; i < Texts.Count; i++)
                                        {
                                            // A null text here throws NullReferenceException,
                                            // which the catch below turns into a failed check.
                                            if (m.Texts[i].Length > Texts[i].MaxLength)
                                            {
                                                isOk = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception)
                    {
                        // Any exception, from parsing or from null fields inside an entry, makes
                        // the whole value invalid.
                        isOk = false;
                    }
                }


                return isOk;
            }

            public override bool UpdateValue()
            {
                // Always reports success, since there is nothing to write back.
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                var html = new System.Text.StringBuilder();
                // Emits a "key":$(...).val() line ending in a newline. The key is derived from
                // Name by removing formId's length of characters, as in ChosenListDisable.
                html.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), this.GetJqueryElement());
                return html.ToString();
            }
            public static DoubleImageAndTexts Simple(string name)
            {
                // Shorthand for the constructor.
                return new DoubleImageAndTexts(name);
            }
        }
        /// <summary>
        /// A control whose value is a JSON list of DoubleTextListModel entries. SetParam ignores
        /// its argument, and CheckValue requires only that each entry has a title.
        /// </summary>
        public class DoubleTextList : ControlBase
        {
            public override ControlBase SetParam(string param)
            {
                // The param is discarded, so this control has no configurable options.
                return this;
            }

            public DoubleTextList(string name)
                : base(name, DoNetControl.Default)
            {
                // The kind is set after the base constructor, which was given
                // DoNetControl.Default.
                doNetControl = DoNetControl.DoubleTextList;
            }
            public static IList<DoubleTextListModel> GetListValue(string val)
            {
                // Returns an empty list for blank input or a parse exception. Otherwise the parsed
                // result is returned unchanged.
                var list = new List<DoubleTextListModel>();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        list = JsonHelper.StringToJson<List<DoubleTextListModel>>(val);
                    }
                    catch (Exception)
                    {
                        list = new List<DoubleTextListModel>();
                    }
                }
                return list;
            }

            public override bool CheckValue(string value)
            {
                var isOk = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var t = JsonHelper.StringToJson<List<DoubleTextListModel>>(value);
                        if (t != null)
                        {
                            foreach (var m in t)
                            {
                                // Only Title is checked. An empty JSON array "[]" passes because
                                // no entry can fail.
                                if (string.IsNullOrWhiteSpace(m.Title))
                                {
                                    isOk = false;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Malformed JSON fails the check instead of throwing.
                        isOk = false;
                    }
                }
                return isOk;
            }

            public override bool UpdateValue()
            {
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                // Emits the same "key":element.val() line as the other JSON list controls.
                return String.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), this.GetJqueryElement());
            }
            public static DoubleTextList Simple(string name)
            {
                return new DoubleTextList(name);
            }
        }
        /// <summary>
        /// A text control whose only check is length against the MaxLength inherited from
        /// ControlBase. SetParam ignores its argument.
        /// </summary>
        public class HexSignAppendText : ControlBase
        {
            public override ControlBase SetParam(string param)
            {
                return this;
            }

            public HexSignAppendText(string name)
                : base(name, DoNetControl.Default)
            {
                // The kind is set after the base constructor, which was given
                // DoNetControl.Default.
                doNetControl = DoNetControl.HexSignAppendText;
            }

            public override bool CheckValue(string value)
            {
                // MaxLength -1 or less accepts anything, including null. With MaxLength 5, "abcde"
                // passes and "abcdef" fails. A null value gives a null length, and the comparison
                // is then false, so null is rejected whenever a limit is set.
                return MaxLength > -1 ? value?.Length <= MaxLength : true;
            }

            public override bool UpdateValue()
            {
                // Always reports success, since there is nothing to write back.
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                // Reads the element's value with val(), keyed by Name after removing formId's
                // length of characters.
                return String.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), this.GetJqueryElement());
            }
            public static HexSignAppendText Simple(string name)
            {
                return new HexSignAppendText(name);
            }
        }

        /// <summary>
        /// A control whose value is a JSON array of strings. It accepts any posted value, and
        /// GetListValue turns the stored text back into a list.
        /// </summary>
        public class KindEditorList : ControlBase
        {

            public KindEditorList(string name)
                : base(name, DoNetControl.Default)
            {
                // The kind is set after the base constructor, which was given
                // DoNetControl.Default.
                doNetControl = DoNetControl.KindEditorList;
            }
            public static IList<string> GetListValue(string val)
            {
                // Blank input or a parse exception gives an empty list. Otherwise the parsed
                // result is returned unchanged.
                var list = new List<string>();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        list = JsonHelper.StringToJson<List<string>>(val);
                    }
                    catch (Exception)
                    {
                        list = new List<string>();
                    }
                }
                return list;
            }

            public override bool CheckValue(string value)
            {
                // Every value passes, including malformed JSON. Malformed input only becomes an
                // empty list in GetListValue.
                return true;
            }

            public override bool UpdateValue()
            {
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                // Same value reader as the other list controls.
                return String.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), this.GetJqueryElement());
            }
            public static KindEditorList Simple(string name)
            {
                return new KindEditorList(name);
            }
        }
        /// <summary>
        /// A control whose value is a JSON list of question entries. Each entry needs a title, and
        /// choice questions also need at least one value marked true.
        /// </summary>
        public class QuestionsAndAnswersEditorList : ControlBase
        {
            public override ControlBase SetParam(string param)
            {
                // The param is discarded, so this control has no configurable options.
                return this;
            }

            public QuestionsAndAnswersEditorList(string name)
                : base(name, DoNetControl.Default)
            {
                doNetControl = DoNetControl.QuestionsAndAnswersEditorList;
            }
            public static IList<QuestionsAndAnswersEditorListModel> GetListValue(string val)
            {
                // Blank input or a parse exception gives an empty list. Otherwise the parsed
                // result is returned unchanged.
                var list = new List<QuestionsAndAnswersEditorListModel>();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        list = JsonHelper.StringToJson<List<QuestionsAndAnswersEditorListModel>>(val);
                    }
                    catch (Exception)
                    {
                        list = new List<QuestionsAndAnswersEditorListModel>();
                    }
                }
                return list;
            }

            public override bool CheckValue(string value)
            {
                var isOk = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var t = JsonHelper.StringToJson<List<QuestionsAndAnswersEditorListModel>>(value);
                        if (t != null)
                        {
                            foreach (var m in t)
                            {
                                // A blank title fails the check whatever the question type.
                                if (string.IsNullOrWhiteSpace(m.Title))
                                {
                                    isOk = false;
                                }
                                else
                                {
                                    if (m.Type == QuestionsAndAnswersEditorMode.ChoiceQuestion)
                                    {
                                        // For a choice question, Values must be non-empty and at
                                        // least one tuple must have Item2 true. A question whose
                                        // values are all false fails, while one true value among
                                        // several passes. Other question types skip this check.
                                        if (m.Values == null || m.Values.Count == 0 || m.Values.Count(x => x.Item2) == 0)
                                        {
                                            isOk = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Malformed JSON or an exception from an entry fails the check.
                        isOk = false;
                    }
                }
                return isOk;
            }

            public override bool UpdateValue()
            {
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                // Same value reader as the other list controls.
                return String.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), this.GetJqueryElement());
            }
            public static QuestionsAndAnswersEditorList Simple(string name)
            {
                return new QuestionsAndAnswersEditorList(name);
            }
        }
        public partial class RateMessageList : ControlBase
        {
            /// <summary>
            /// The param is discarded and this instance is returned for chaining.
            /// </summary>
            public override ControlBase SetParam(string param)
            {
                return this;
            }

            public RateMessageList(string name)
                : base(name, DoNetControl.Default)
            {
                // The kind is set after the base constructor, which was given
                // DoNetControl.Default.
                doNetControl = DoNetControl.RateMessageList;
            }
        }
    }
}
