/*
 * Holds the shared HTML-tag state of a form control (id, name, title, value, css class, param, max
 * length, read-only and disabled flags, and the linked option lists) and exposes setters that
 * return the same instance so calls can be chained. The constructor passes the name through
 * SetName, which validates it and copies it into ID unless SetID has already succeeded, so the
 * order of SetID and SetName calls decides the final ID. Derived controls override the virtual
 * members; the defaults here build a "#id" jQuery selector, accept every value, and emit script
 * key/value and array literals through UI.GetJavaEscapeValue.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;

namespace Lanravia
{
    /// <summary>
    ///  控件基类
    /// </summary>
    public class ControlBase
    {
        private DoNetControl _doNetControl;//控件类型

        /// <summary>
        /// ****基础的Html标签属性****
        /// </summary>
        private string _ID = string.Empty;/////ID（框架会自动补齐客户端区域位置 组装Form时使用该ID属性，全局控件唯一）
        private string _Name = string.Empty;////名称 （name 标签属性 组装Form时使用该name属性）
        private string _Title = string.Empty; ////标题 （input标签属性） 目前用来显示网格列标题 及插件操作模块时显示的标题
        /// <summary>
        /// Unlike the other fields this one is public, so outside code can write it without going
        /// through SetValue; JsGetValue reads this field directly.
        /// </summary>
        public string _Value = string.Empty; ////值   （input标签属性）
        private string _Class = string.Empty;/////样式名称 （class标签属性）
        private string _Param = string.Empty; ////附带参数 （会自动保存在标签属性内）
        /// <summary>
        /// Becomes true once SetID succeeds and is never reset, so later SetName calls stop
        /// overwriting ID.
        /// </summary>
        private bool isSetId;
        private long _MaxLength;//最大长度
        private bool _Readonly;//是否只读
        private bool _Disable;//是否禁用

        /// <summary>
        /// ChosenDisableList and DictionaryList are kept mutually exclusive by the SetParam
        /// overloads: setting one clears the other, while CheckTableList is independent of both.
        /// </summary>
        private IList<ChosenDisableModel> _ChosenDisableList;
        private Dictionary<string, string> _DictionaryList;
        private IList<CheckTableList> _CheckTableList;

        /// <summary>
        /// ****框架控件属性****
        /// </summary>
        public DoNetControl doNetControl { get { return _doNetControl; } protected set { _doNetControl = value; } }
        /// <summary>
        /// The protected setter writes _ID directly, skipping CheckIdFormat and leaving isSetId
        /// unchanged; only SetID marks the ID as explicitly chosen.
        /// </summary>
        public string ID { get { return _ID; } protected set { _ID = value; } }
        public string Name { get { return _Name; } protected set { _Name = value; } }
        public string Title { get { return _Title; } protected set { _Title = value; } }
        public string Value { get { return _Value; } protected set { _Value = value; } }
        public string Class { get { return _Class; } protected set { _Class = value; } }
        /// <summary>
        /// 最大长度设置
        /// </summary>
        public long MaxLength { get { return _MaxLength; } protected set { _MaxLength = value; } }
        /// <summary>
        ///  是否只读
        /// </summary>
        public bool Readonly { get { return _Readonly; } protected set { _Readonly = value; } }

        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool Disable { get { return _Disable; } protected set { _Disable = value; } }

        /// <summary>
        /// 附带参数( 与html标签param一致)
        /// </summary>
        public string Param { get { return _Param; } protected set { _Param = value; } }

        /// <summary>
        /// 联动选择数据列表。
        /// 注意该数据list与 DictionaryList 二选一,后设置的生效!
        /// </summary>
        public IList<ChosenDisableModel> ChosenDisableList
        {
            get { return _ChosenDisableList; }
            protected set { _ChosenDisableList = value; }

        }
        /// <summary>
        /// 联动选择数据列表。
        /// 注意该数据与 ChosenDisableList 二选一,后设置的生效!
        /// </summary>
        public Dictionary<string, string> DictionaryList
        {
            get { return _DictionaryList; }
            protected set { _DictionaryList = value; }
        }
        public IList<CheckTableList> CheckTableList
        {
            get { return _CheckTableList; }
            protected set { _CheckTableList = value; }
        }
        #region  以下为控件方法



        /// <summary>
        ///  控件构造函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="donetControl"></param>
        public ControlBase(String name, DoNetControl donetControl = DoNetControl.Default)
        {
            // The control type is stored first; if SetName then rejects the name, the constructor
            // throws and no instance is produced.
            _doNetControl = donetControl;
            SetName(name);
        }

        /// <summary>
        ///  获取控件jquery 表达示( 默认生成样式 如需修改重写它 )
        /// </summary>
        /// <returns></returns>
        public virtual string GetJqueryElement()
        {
            // For an ID of "userName" this yields $("#userName"); IDs accepted by SetName or SetID
            // contain only letters, digits, underscores and hyphens, so they are inserted without
            // escaping.
            return "$(\"#" + ID + "\")";

        }
        /// <summary>
        ///  设置控件的名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ControlBase SetName(String name)
        {
            // On an invalid name the method throws a plain Exception and leaves both Name and ID
            // unchanged; a null name makes Regex.IsMatch throw ArgumentNullException instead.
            if (CheckIdFormat(name))
            {
                _Name = name;
                // Keeps ID in step with Name until an explicit ID is set, e.g. SetName("age")
                // gives ID "age", but after SetID("ageBox") a later SetName("age2") leaves ID as
                // "ageBox".
                if (!isSetId)//如果没有单独设置ID,ID 自动等于 name
                {
                    _ID = Name;
                }
            }
            else
            {
                throw new Exception("控件[" + name + "]的Name属性非法！");
            }
            return this;
        }

        /// <summary>
        /// 设置控件的ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ControlBase SetID(String id)
        {
            if (CheckIdFormat(id))
            {
                _ID = id;
                // Recorded only after validation passes, so a rejected ID does not stop SetName
                // from driving ID.
                isSetId = true;
            }
            else
            {
                throw new Exception("控件[" + id + "]的ID属性非法！");
            }
            return this;
        }
        /// <summary>
        /// 验证标签的name值是否合规
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool CheckIdFormat(String id)
        {
            //字母开头，后接字母、数字、下划线或中划线（最大长度100）
            String formate = "^([A-Za-z]){1}([A-Za-z0-9]|_|-){0,99}$";
            // Accepts 1 to 100 characters: one letter followed by up to 99 letters, digits,
            // underscores or hyphens; "a1-b_c" passes, while "1abc", "" and a 101-character string
            // fail.
            return Regex.IsMatch(id, formate, RegexOptions.IgnoreCase);
        }
        /// <summary>
        ///  设置控件标题
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public ControlBase SetTitle(String title)
        {
            _Title = title;
            return this;
        }
        /// <summary>
        ///  设置控件值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public ControlBase SetValue(String value)
        {
            _Value = value;
            return this;
        }
        /// <summary>
        ///  设置控件css样式类
        /// </summary>
        /// <param name="className"></param> 
        /// <returns></returns>
        public ControlBase SetCssClass(String className)
        {
            _Class = className;
            return this;
        }


        /// <summary>
        /// 设置最大长度
        /// </summary>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public ControlBase SetMaxLength(long maxLength)
        {
            _MaxLength = maxLength;
            return this;
        }

        /// <summary>
        /// 设置只读
        /// </summary>
        /// <param name="Readonly"></param>
        /// <returns></returns>
        public ControlBase SetReadOnly(bool Readonly)
        {
            _Readonly = Readonly;
            return this;
        }
        /// <summary>
        /// 设置禁用
        /// </summary>
        /// <param name="Disable"></param>
        /// <returns></returns>
        public ControlBase SetDisable(bool Disable)
        {
            _Disable = Disable;
            return this;
        }

        /// <summary>
        ///  设置附带参数(会自动保存在标签内)
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public virtual ControlBase SetParam(string param)
        {
            // Null, empty or whitespace input is ignored and the previous value kept, so this
            // overload cannot clear Param.
            if (!String.IsNullOrWhiteSpace(param))
            {
                _Param = param;
            }
            return this;
        }
        /// <summary>
        /// 设置附带参数,不会自动保存在标签属性内
        /// </summary>
        /// <param name="chosenDisableList"></param>
        /// <returns></returns>
        public virtual ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
        {
            // A null list is ignored; a non-null list replaces the current one and clears
            // DictionaryList, so whichever of the two was set last wins.
            if (chosenDisableList != null)
            {
                _ChosenDisableList = chosenDisableList;
                _DictionaryList = null;
            }
            return this;
        }
        /// <summary>
        /// 设置附带参数,不会自动保存在标签属性内
        /// </summary>
        /// <param name="dictionaryList"></param>
        /// <returns></returns>
        public virtual ControlBase SetParam(Dictionary<string, string> dictionaryList)
        {
            // Mirror of the list overload: a non-null dictionary takes over and clears
            // ChosenDisableList, while null changes nothing.
            if (dictionaryList != null)
            {
                _DictionaryList = dictionaryList;
                _ChosenDisableList = null;
            }
            return this;
        }


        /// <summary>
        /// 设置附带参数,不会自动保存在标签属性内
        /// </summary>
        /// <param name="checkTableList"></param>
        /// <returns></returns>
        public virtual ControlBase SetParam(IList<CheckTableList> checkTableList)
        {
            // Only non-null input is stored, and unlike the two overloads above it does not clear
            // any other list.
            if (checkTableList != null)
            {
                _CheckTableList = checkTableList;
            }
            return this;
        }

        /// <summary>
        ///  验证控件选择的值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual bool CheckValue(String value)
        {
            // Default accepts any input, including null; controls with restricted values override
            // this.
            return true;
        }


        /// <summary>
        ///  重写这个方法将一个控件的值去绑定对应input( hidden text等 ) 的控件，
        ///  若果是多个值则list传入只有一个值如value to value,value to value2；它通常用于Form 的自动生成赋值。
        /// </summary>
        /// <returns></returns>
        public virtual bool UpdateValue()
        {
            // Default performs no binding and reports success.
            return true;
        }

        /// <summary>
        /// 组装该控件的java提交键值对
        /// </summary>
        /// <returns></returns>
        public virtual String JsGetValue(String formId = "")
        {
            // The form prefix is removed by length only: Name "form1_age" with formId "form1_"
            // gives key "age", null formId counts as empty, and a formId longer than Name makes
            // Substring throw ArgumentOutOfRangeException; the key itself is not escaped, only the
            // value.
            return String.Format("\"{0}\":{1}", Name.Substring((formId ?? "").Length), UI.GetJavaEscapeValue(_Value));
        }
        /// <summary>
        /// 组装该控件的java默认值
        /// </summary>
        /// <returns></returns>
        public virtual String JsSetDefaultValue(String value)
        {
            return UI.GetJavaEscapeValue(value);
        }
        /// <summary>
        /// 组装该控件的java默认值数组（逗号分隔的多个值）
        /// </summary>
        /// <returns></returns>
        public virtual String JsSetDefaultValues(String value)
        {
            // Starts empty so null or whitespace input yields "[]".
            String str = "";
            if (!String.IsNullOrWhiteSpace(value))
            {
                int i = 0;
                foreach (String v in value.Split(','))
                {
                    // Pieces that are empty after trimming are dropped, so "a, ,b" produces two
                    // items, not three.
                    if (!string.IsNullOrEmpty(v.Trim()))
                    {
                        // i counts only written items, so the comma separator is added from the
                        // second kept piece on, e.g. " a ,b" becomes [<a>,<b>] with each piece
                        // escaped.
                        if (i > 0)
                        {
                            str += "," + UI.GetJavaEscapeValue(v.Trim());
                        }
                        else
                        {
                            str += UI.GetJavaEscapeValue(v.Trim());
                        }
                        ++i;
                    }
                }

            }
            return String.Format("[{0}]", str);
        }

        /// <summary>
        ///  简单构造一个控件
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static ControlBase Simple(String name)
        {
            // Uses DoNetControl.Default and the same name validation as the constructor.
            return new ControlBase(name);
        }

        /// <summary>
        /// 是否是页面区域(list类型都属于区域）
        /// </summary>
        public virtual bool IsPanl
        {
            get
            {
                // Defaults to false; list-style controls that form a page region override it to
                // return true.
                return false;
            }
        }



        #endregion
    }
}
