/*
 * Describes one search field shown above a grid and turns it into a UI control. A constructor
 * fixes the control type, name, caption, default value, maximum length, CSS class and separator.
 * It also picks a FunMode from its overload: a plain string parameter, a ChosenDisableModel list
 * or a string dictionary. Append can attach a script afterwards, and ToControl then builds the
 * control through UIContextBase.Builder, feeding it the one parameter source that matches the
 * FunMode.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// 表格搜索
    /// </summary>
    public class GridSearch
    {
        protected Lanravia.Enum.DoNetControl _doNetControl;
        public Lanravia.Enum.DoNetControl doNetControl
        {
            get { return _doNetControl; }
            set { _doNetControl = value; }
        }
        protected string _name = string.Empty;
        /// <summary>
        /// 变量名
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        protected string _displayName = string.Empty;
        /// <summary>
        /// 显示名称
        /// </summary>
        public string displayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        protected string _defaultValue = string.Empty;
        /// <summary>
        /// 默认值
        /// </summary>
        public string defaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }
        protected string _bClass = string.Empty;

        /// <summary>
        /// 填写项目bootstrap css类
        /// </summary>
        public string bClass
        {
            get { return _bClass; }
            set { _bClass = value; }
        }


        /// <summary>
        /// Constructors set this to two non-breaking spaces when their bool Separator is true, and
        /// to an empty string otherwise.
        /// </summary>
        protected string _separator = string.Empty;
        /// <summary>
        /// 分段
        /// </summary>
        public string separator
        {
            get { return _separator; }
            set { _separator = value; }
        }
        /// <summary>
        /// Only the plain-string constructors fill this; the list and dictionary constructors reset
        /// it to empty.
        /// </summary>
        protected string _Param = string.Empty;

        /// <summary>
        /// 参数
        /// </summary>
        public string Param
        {
            get { return _Param; }
            set { _Param = value; }
        }

        protected string _AppendJs = string.Empty;
        /// <summary>
        /// 其他自定义JS代码
        /// </summary>
        public string AppendJs
        {
            get { return _AppendJs; }
            set { _AppendJs = value; }
        }

        /// <summary>
        ///  控件允许输入的最大长度。
        /// </summary>
        private long _MaxLength;
        /// <summary>
        /// 控件允许输入的最大长度
        /// </summary>
        public long maxLength
        {
            get { return _MaxLength; }
            set { _MaxLength = value; }
        }
        /// <summary>
        /// 特定情况指定 
        /// </summary>
        protected IList<ChosenDisableModel> _ChosenDisableList;
        /// <summary>
        /// 特定情况指定
        /// </summary>
        public IList<ChosenDisableModel> ChosenDisableList
        {
            get { return _ChosenDisableList; }
        }

        /// <summary>
        /// 控件为字典
        /// </summary>
        protected Dictionary<string, string> _DictionaryList;
        /// <summary>
        /// 控件为字典
        /// </summary>
        public Dictionary<string, string> DictionaryList
        {
            get { return _DictionaryList; }
        }

        /// <summary>
        /// Read-only from outside: the constructor chosen alone decides the mode, and ToControl
        /// branches on it.
        /// </summary>
        protected Lanravia.Enum.FunMode _FunMode;
        /// <summary>
        /// 控件模式
        /// </summary>
        public Lanravia.Enum.FunMode FunMode
        {
            get { return _FunMode; }
        }
        /// <summary>
        /// 表格搜索初始化   普通参数
        /// </summary>
        public GridSearch(Lanravia.Enum.DoNetControl donetControl, bool Separator, string Name,
            string displayName, string strValue = "", long maxLength = 100, string Param = "", string bgClass = "")
        {
            this.doNetControl = donetControl;
            this.name = Name;
            this.displayName = displayName;
            this.defaultValue = strValue;
            this.Param = Param;
            this._FunMode = Lanravia.Enum.FunMode.String;
            bClass = bgClass;
            this.separator = Separator == true ? "&nbsp;&nbsp;" : "";
            this.maxLength = maxLength;
        }
        /// <summary>
        /// 表格搜索初始化   普通参数，widths 作最大长度
        /// </summary>
        public GridSearch(Lanravia.Enum.DoNetControl donetControl, bool Separator, string Name,
            string displayName, long widths) : this(donetControl, Separator, Name, displayName, "", widths)
        {
        }
        /// <summary>
        /// 表格搜索初始化  指定特定时候使用的设置，和普通格式不同  收入查询页面使用
        /// </summary>
        public GridSearch(Lanravia.Enum.DoNetControl donetControl, bool Separator, string Name,
             string displayName, string strValue, long maxLength, IList<ChosenDisableModel> chosenDisableList, string bgClass = "")
        {
            // Clears Param and sets FunMode to ChosenDisableList; the list is kept by reference,
            // so later changes to it show up in ToControl.
            this.doNetControl = donetControl;
            this.name = Name;
            this.displayName = displayName;
            this.defaultValue = strValue;
            this.Param = "";
            _ChosenDisableList = chosenDisableList;
            _FunMode = Enum.FunMode.ChosenDisableList;
            bClass = bgClass;
            this.separator = Separator == true ? "&nbsp;&nbsp;" : "";
            this.maxLength = maxLength;
        }
        /// <summary>
        /// 表格搜索初始化  指定特定时候使用的设置，和普通格式不同  收入查询页面使用
        /// </summary>
        public GridSearch(Lanravia.Enum.DoNetControl donetControl, bool Separator, string Name,
            string displayName, string strValue, long maxLength, Dictionary<string, string> dictionaryList, string bgClass = "")
        {
            this.doNetControl = donetControl;
            this.name = Name;
            this.displayName = displayName;
            this.defaultValue = strValue;
            this.Param = "";
            _DictionaryList = dictionaryList;
            this._FunMode = Lanravia.Enum.FunMode.Dictionary;
            bClass = bgClass;
            this.separator = Separator == true ? "&nbsp;&nbsp;" : "";
            this.maxLength = maxLength;
        }


        /// <summary>
        /// 一些自定义脚本 $("#params1").attr("readonly", true); 用于控制一些种表单的 disable或者 readonly等
        /// 此方法提供在初始化完成后才执行，解决控件乱序等问题。
        /// </summary>
        /// <param name="js">自定义脚本 $("#params1").attr("readonly", true);</param>
        public GridSearch Append(string js)
        {
            // Each call replaces any script set before rather than adding to it. Returning this
            // lets the call be chained onto the constructor.
            AppendJs = js;
            return this;
        }
        /// 语言解析
        public ControlBase ToControl(string langCommand,long lang,bool isTranslate,string formId="")
        {
            if (this != null)
            {
                // Both flags are always false at this point, so every control built here is
                // editable and enabled.
                bool readOnly = false;
                bool disable = false;
                string value = "";
                // The language lookup key is the field name plus _title, so a field named status
                // is looked up as status_title, with displayName passed alongside.
                string strTitle = LangHelper.GetLang(lang, langCommand, this.name + "_title", this.displayName,isTranslate);
                // An empty or null default value becomes an empty string, so SetValue never
                // receives null.
                if (!string.IsNullOrEmpty(defaultValue))
                {
                    value = defaultValue;
                }
                if (FunMode == Enum.FunMode.ChosenDisableList)
                {
                    // The control id is formId joined directly to name: formId f1 and name status
                    // give f1status.
                    return UIContextBase.Builder(doNetControl, formId + name).SetValue(value)
                        .SetTitle(strTitle).SetCssClass(bClass).SetMaxLength(maxLength)
                        .SetParam(ChosenDisableList).SetReadOnly(readOnly).SetDisable(disable);
                }
                else if (FunMode == Enum.FunMode.Dictionary)
                {
                    // Dictionary mode hands the whole DictionaryList to SetParam; if the
                    // constructor received null, null is passed on.
                    return UIContextBase.Builder(doNetControl, formId + name).SetValue(value)
                        .SetTitle(strTitle).SetCssClass(bClass).SetMaxLength(maxLength)
                        .SetParam(DictionaryList).SetReadOnly(readOnly).SetDisable(disable);

                }
                else
                {
                    // This branch covers String mode, the only other mode the constructors set.
                    return UIContextBase.Builder(doNetControl, formId + name).SetValue(value)
                        .SetTitle(strTitle).SetCssClass(bClass).SetMaxLength(maxLength)
                        .SetParam(Param).SetReadOnly(readOnly).SetDisable(disable);
                }
            }
            else
            {
                return null;
            }
        }
    }
}
