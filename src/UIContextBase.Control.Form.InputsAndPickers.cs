/*
 * Defines the form input and display controls nested in UIContextBase. Each control derives from
 * ControlBase, tags itself with its own DoNetControl kind once the base constructor returns, and
 * offers a static Simple factory. CheckValue decides whether a posted string is acceptable, and
 * UpdateValue says whether the value goes back to the data context. JsGetValue emits a JavaScript
 * "key":expression fragment, ending in a newline, that reads the control's current value in the
 * browser. The list controls record in FunMode which option source the last SetParam call chose: a
 * raw Param string, a dictionary, or a ChosenDisableModel list. The upload controls read
 * SetParam's string as JSON options and check values by file extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SysEnvironment = System.Environment;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {
        #region ControlClass

        public partial class ChosenSelect : ControlBase
        {
            /// <summary>
            /// Shorthand factory that builds a ChosenSelect with the given name. It matches the
            /// Simple factories on the other controls, so callers can build any control the same
            /// way and then chain setters such as SetParam.
            /// </summary>
            public static ChosenSelect Simple(string name)
            {
                return new ChosenSelect(name);
            }
        }

        /// <summary>
        /// Select validated against one of three option sources: a helper type named inside Param,
        /// a key/text dictionary, or a list of enable/disable items. The active source is recorded
        /// in FunMode, and each SetParam overload switches it.
        /// </summary>
        public class ChosenSelectAjax : ControlBase
        {
            /// <summary>
            /// Backing field for FunMode. The constructor sets it to String, so a control that was
            /// never given SetParam validates through the helper branch of CheckValue.
            /// </summary>
            private Lanravia.Enum.FunMode _FunMode;
            public Lanravia.Enum.FunMode FunMode
            {
                get { return _FunMode; }
                protected set { _FunMode = value; }
            }

            /// <summary>
            /// The base constructor is handed DoNetControl.Default. The field takes this control's
            /// own kind only after the base constructor returns, and every control in this file
            /// follows the same pattern.
            /// </summary>
            public ChosenSelectAjax(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.ChosenSelectAjax;
                _FunMode = Lanravia.Enum.FunMode.String;
            }

            /// <summary>
            /// Switches to list mode and drops any dictionary. Param is left as it was, but
            /// CheckValue doesn't read it while the mode is ChosenDisableList. Returns this as
            /// ControlBase so calls can be chained.
            /// </summary>
            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                this.ChosenDisableList = chosenDisableList;
                this.DictionaryList = null;
                _FunMode = Lanravia.Enum.FunMode.ChosenDisableList;
                return this;
            }
            /// <summary>
            /// Switches to dictionary mode and clears both other sources, so from now on the
            /// dictionary alone decides which values are accepted.
            /// </summary>
            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                this.DictionaryList = dictionaryList;
                this.ChosenDisableList = null;
                this.Param = null;
                _FunMode = Lanravia.Enum.FunMode.Dictionary;
                return this;
            }
            /// <summary>
            /// Returns to String mode. The string is later split by
            /// IChosenSelectAjaxHelper.GetTypeAndParam inside CheckValue. A list stored by an
            /// earlier SetParam stays in ChosenDisableList, but it isn't consulted in this mode.
            /// </summary>
            public override ControlBase SetParam(string param)
            {
                this.Param = param;
                this.DictionaryList = null;
                _FunMode = Lanravia.Enum.FunMode.String;
                return this;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                // Null, empty and the literal "0" pass in every mode before any option source is
                // touched, so "0" acts as a no-selection value. Whitespace-only text isn't caught
                // here and goes on to the mode checks.
                bool suc = true;
                if (string.IsNullOrEmpty(value)||value=="0")
                {
                    suc = true;
                }
                else if (_FunMode == Lanravia.Enum.FunMode.String)
                {
                    // GetTypeAndParam splits Param into a pair. The Key names the helper type to
                    // load through AssemblyHelper.GetAssemblyType, and the Value is handed to that
                    // helper as its API parameters.
                    var typeAndParam = IChosenSelectAjaxHelper.GetTypeAndParam(Param);
                    // A fresh helper instance is created by reflection on every call, so nothing
                    // is cached between validations. Each check pays the cost of resolving the
                    // type and constructing the helper.
                    IChosenSelectAjaxHelper helper = (IChosenSelectAjaxHelper)Activator.CreateInstance(AssemblyHelper.GetAssemblyType(typeAndParam.Key));
                    if (helper == null)
                    {
                        suc = false;
                    }
                    else
                    {
                        // The parameters are set on the new instance before HasItems runs, so the
                        // membership question is asked with this control's own Param settings.
                        helper.SetApiParams(typeAndParam.Value);
                        suc = helper.HasItems(value);
                    }
                }
                else if (FunMode == Lanravia.Enum.FunMode.Dictionary)
                {
                    // With options present, acceptance is a key lookup that uses the dictionary's
                    // own comparer. A value equal to an entry's display text but not to its key
                    // fails.
                    if (DictionaryList != null && DictionaryList.Count > 0)
                    {
                        suc = DictionaryList.ContainsKey(value);
                    }
                    else
                    {
                        // This is reached only with a value that is neither empty nor "0", so an
                        // empty or null dictionary lets through only whitespace-only text such as
                        // "  ".
                        suc = string.IsNullOrWhiteSpace(value) || value == "0";
                    }
                }
                else if (FunMode == Lanravia.Enum.FunMode.ChosenDisableList)
                {
                    if (ChosenDisableList != null && ChosenDisableList.Count > 0)
                    {
                        // Starts false so that a value matching no item, or matching only disabled
                        // items, is rejected.
                        suc = false;
                        foreach (var item in ChosenDisableList)
                        {
                            // Disabled entries count as absent. A value equal to a disabled item's
                            // Value fails unless an enabled item carries the same Value, and the
                            // first enabled match ends the scan.
                            if (!item.Disabled && item.Value == value)
                            {
                                suc = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // As in dictionary mode, an empty or null list accepts only
                        // whitespace-only text, because "0" and empty were already accepted above.
                        suc = string.IsNullOrWhiteSpace(value) || value == "0";
                    }
                }
                // A FunMode other than the three handled here leaves suc at its starting value of
                // true.
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // Builds a JavaScript object member. The key is Name with its first formId.Length
                // characters removed, and the expression reads the selected option's value from
                // the element string given by GetJqueryElement. For Name "f1_City" and formId
                // "f1_" the key is "City". Only the length of formId is used, not its text, and
                // formId must be no longer than Name or Substring throws.
                return string.Format("\"{0}\":{1}.find(\"option:selected\").val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            /// <summary>
            /// 给控件默认赋值的js代码
            /// 用于js新打开一个dialog入口时向页面赋默认值，关闭后可将原始数据写回页面
            /// 需要在Edit.aspx的window.INIT_CONTROL_VALUES方法内调用
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override string JsSetDefaultValue(string value)
            {
                // Delegates to the base JsSetDefaultValues (plural), not to
                // base.JsSetDefaultValue. The same choice is made by RadioList and Switch.
                return base.JsSetDefaultValues(value);
            }

            public static ChosenSelectAjax Simple(string name)
            {
                return new ChosenSelectAjax(name);
            }
        }

        /// <summary>
        /// Select validated only against a ChosenDisableModel list. A dictionary given to SetParam
        /// is converted into that list, and a Param string is evaluated into one the first time
        /// CheckValue runs.
        /// </summary>
        public class ChosenSelectDisable : ControlBase
        {
            private Lanravia.Enum.FunMode _FunMode;
            public Lanravia.Enum.FunMode FunMode
            {
                get { return _FunMode; }
                protected set { _FunMode = value; }
            }

            public ChosenSelectDisable(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.ChosenSelectDisable;
                FunMode = Lanravia.Enum.FunMode.String;
            }

            /// <summary>
            /// Stores the list and switches to list mode. Param is kept, but CheckValue only
            /// evaluates Param while the mode is String, so it isn't re-read after this call.
            /// </summary>
            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                this.ChosenDisableList = chosenDisableList;
                this.DictionaryList = null;
                FunMode = Lanravia.Enum.FunMode.ChosenDisableList;
                return this;
            }
            /// <summary>
            /// Each key/value pair becomes an enabled item whose Value is the key and whose Title
            /// is the text. For example, {"1":"Red"} yields Value "1", Title "Red". A null
            /// dictionary produces an empty list, which leaves only the fallback rule in
            /// CheckValue.
            /// </summary>
            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                this.DictionaryList = null;
                this.Param = null;
                List<ChosenDisableModel> items = new List<ChosenDisableModel>();
                if (dictionaryList != null)
                {
                    foreach (var item in dictionaryList)
                    {
                        items.Add(new ChosenDisableModel
                        {
                            Disabled = false,
                            Title = item.Value,
                            Value = item.Key
                        });
                    }
                }
                // Delegates to the list overload, so the stored list and the mode switch are set
                // in one place. After a dictionary call the mode is ChosenDisableList, not
                // Dictionary.
                return SetParam(items);
            }
            public override ControlBase SetParam(string param)
            {
                this.Param = param;
                this.DictionaryList = null;
                FunMode = Lanravia.Enum.FunMode.String;
                return this;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                // Starts false, so a non-blank value is rejected unless an enabled item or the
                // fallback below accepts it.
                bool suc = false;
                // Null, empty and whitespace-only input pass without Param ever being evaluated.
                if (string.IsNullOrWhiteSpace(value))
                {
                    suc = true;
                }
                else
                {
                    // Lazy conversion. Param is evaluated as an IList<ChosenDisableModel> and
                    // stored through SetParam, which switches FunMode to ChosenDisableList. Later
                    // calls therefore skip this step and check the stored list, until a new
                    // SetParam(string) returns the control to String mode.
                    if (FunMode == Lanravia.Enum.FunMode.String && !string.IsNullOrWhiteSpace(Param))
                    {
                        this.SetParam(EvalHelper.Eval<IList<ChosenDisableModel>>("", Param));
                    }
                    // The list checked here is whatever is stored, whether it came from the
                    // evaluation above or from an earlier SetParam call.
                    if (ChosenDisableList != null && ChosenDisableList.Count > 0)
                    {
                        foreach (var item in ChosenDisableList)
                        {
                            if (!item.Disabled && item.Value == value)
                            {
                                suc = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // The value is non-blank at this point, so with no items this accepts only
                        // the literal "0".
                        suc = string.IsNullOrWhiteSpace(value) || value == "0";
                    }
                }
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // Same key rule as the other overrides: the first formId.Length characters of Name
                // are dropped, and the value comes from the selected option.
                return string.Format("\"{0}\":{1}.find(\"option:selected\").val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static ChosenSelectDisable Simple(string name)
            {
                return new ChosenSelectDisable(name);
            }
        }

        /// <summary>
        /// Color input with no server-side check. Any value passes, and the client reads the
        /// element's val().
        /// </summary>
        public class ColorPicker : ControlBase
        {
            public ColorPicker(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.ColorPicker;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // For Name "Color" and an empty formId, the fragment is "Color": followed by the
                // jQuery element expression and .val().
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static ColorPicker Simple(string name)
            {
                return new ColorPicker(name);
            }
        }

        /// <summary>
        /// Date-only input: CheckValue accepts text that parses to a DateTime with no time of day.
        /// Max, Min and DateFmt are held here with protected setters, and CheckValue works from the
        /// parsed value alone.
        /// </summary>
        public class DateBox : ControlBase
        {
            /// <summary>
            /// 设置或取得时间可选的最大值
            /// </summary>
            public DateTime Max
            {
                get { return _Max; }
                protected set { _Max = value; }
            }
            /// <summary>
            /// 设置或取得时间可选的最小值
            /// </summary>
            public DateTime Min
            {
                get { return _Min; }
                protected set { _Min = value; }
            }

            /// <summary>
            /// Stores both bounds as given and returns this typed as ControlBase for chaining. A
            /// chained call to a DateBox-only member such as SetDateFmt therefore needs a cast back
            /// to DateBox.
            /// </summary>
            public ControlBase SetLimit(DateTime min, DateTime max)
            {
                this._Max = max;
                this._Min = min;
                return this;
            }

            /// <summary>
            /// 设置或获取时间格式
            /// </summary>
            public string DateFmt
            {
                get { return _DateFmt; }
                protected set { _DateFmt = value; }
            }

            /// <summary>
            /// A null or blank format is ignored, so SetDateFmt(" ") keeps the previous format,
            /// which starts as yyyy-MM-dd.
            /// </summary>
            public ControlBase SetDateFmt(string dateFmt)
            {
                if (!string.IsNullOrWhiteSpace(dateFmt))
                {
                    this._DateFmt = dateFmt;
                }
                return this;
            }

            #region ControlClassProperty

            /// <summary>
            /// 设置或取得时间可选的最大值 内部字段
            /// </summary>
            private DateTime _Max = DateTime.MaxValue;
            /// <summary>
            /// 设置或取得时间可选的最小值 内部字段
            /// </summary>
            private DateTime _Min = DateTime.MinValue;
            /// <summary>
            /// 设置或取得时间格式 内部字段
            /// </summary>
            private string _DateFmt = "yyyy-MM-dd";

            #endregion

            public DateBox(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.DateBox;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                // Blank input passes, so an empty field is allowed.
                bool suc = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // DateTime.Parse follows the current culture. Any exception it throws,
                        // such as FormatException, is caught below and turns into a failed check.
                        DateTime dt = DateTime.Parse(value);
                        // Rejects values that carry a time of day. Text ending in 00:00 equals its
                        // own Date and passes, while one ending in 08:30 differs from its midnight
                        // Date, so suc becomes false.
                        if (dt != dt.Date)
                        {
                            suc = false;
                        }
                    }
                    catch
                    {
                        suc = false;
                    }
                }
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static DateBox Simple(string name)
            {
                return new DateBox(name);
            }
        }

        /// <summary>
        /// Date-and-time input. Any text DateTime.Parse accepts passes, with or without a time
        /// part, and the default format includes hours, minutes and seconds.
        /// </summary>
        public class DateTimeBox : ControlBase
        {
            public DateTime Max
            {
                get { return _Max; }
                protected set { _Max = value; }
            }
            public DateTime Min
            {
                get { return _Min; }
                protected set { _Min = value; }
            }

            /// <summary>
            /// Same as DateBox.SetLimit: the bounds are stored as given, and the ControlBase return
            /// type means a cast is needed to chain DateTimeBox-only members.
            /// </summary>
            public ControlBase SetLimit(DateTime min, DateTime max)
            {
                this._Max = max;
                this._Min = min;
                return this;
            }

            /// <summary>
            /// 设置或获取时间格式
            /// </summary>
            public string DateFmt
            {
                get { return _DateFmt; }
                protected set { _DateFmt = value; }
            }

            /// <summary>
            /// A blank format is ignored, keeping the previous one, which starts as yyyy-MM-dd
            /// HH:mm:ss.
            /// </summary>
            public ControlBase SetDateFmt(string dateFmt)
            {
                if (!string.IsNullOrWhiteSpace(dateFmt))
                {
                    this._DateFmt = dateFmt;
                }
                return this;
            }

            #region ControlClassProperty

            /// <summary>
            /// 设置或取得时间可选的最大值 内部字段
            /// </summary>
            private DateTime _Max = DateTime.MaxValue;
            /// <summary>
            /// 设置或取得时间可选的最小值 内部字段
            /// </summary>
            private DateTime _Min = DateTime.MinValue;
            /// <summary>
            /// 设置或取得时间格式 内部字段
            /// </summary>
            private string _DateFmt = "yyyy-MM-dd HH:mm:ss";

            #endregion

            public DateTimeBox(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.DateTimeBox;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                // Starts true, so blank input passes and only a parse failure can reject a value.
                bool suc = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // The value is parsed only to see whether it throws, and the result is
                        // discarded. Unlike DateBox, a time of day is allowed.
                        DateTime dt = DateTime.Parse(value);
                    }
                    catch
                    {
                        suc = false;
                    }
                }
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static DateTimeBox Simple(string name)
            {
                return new DateTimeBox(name);
            }
        }

        /// <summary>
        /// Plain select. Options come from a dictionary, which a Param string can be evaluated
        /// into, or from a ChosenDisableModel list, and FunMode tracks which one is in use.
        /// </summary>
        public class DropDownList : ControlBase
        {
            private Lanravia.Enum.FunMode _FunMode;
            public Lanravia.Enum.FunMode FunMode
            {
                get { return _FunMode; }
                protected set { _FunMode = value; }
            }

            public DropDownList(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.DropDownList;
                FunMode = Lanravia.Enum.FunMode.String;
            }

            /// <summary>
            /// Stores the list and switches to list mode. Param is kept, but it is only evaluated
            /// while the mode is String.
            /// </summary>
            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                this.ChosenDisableList = chosenDisableList;
                this.DictionaryList = null;
                FunMode = Lanravia.Enum.FunMode.ChosenDisableList;
                return this;
            }
            /// <summary>
            /// Clears Param as well as the list. When CheckValue installs an evaluated Param
            /// through this overload, the string is consumed and won't be evaluated again.
            /// </summary>
            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                this.DictionaryList = dictionaryList;
                this.ChosenDisableList = null;
                this.Param = null;
                FunMode = Lanravia.Enum.FunMode.Dictionary;
                return this;
            }
            /// <summary>
            /// Returns to String mode. The string is evaluated into a dictionary on the next
            /// CheckValue, and any list from earlier stays stored but isn't read in this mode.
            /// </summary>
            public override ControlBase SetParam(string param)
            {
                this.Param = param;
                this.DictionaryList = null;
                FunMode = Lanravia.Enum.FunMode.String;
                return this;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                // Starts false, so only the branches below can accept a non-blank value, and an
                // unhandled FunMode rejects it.
                bool suc = false;
                if (string.IsNullOrWhiteSpace(value))
                {
                    suc = true;
                }
                else if (FunMode == Lanravia.Enum.FunMode.String || FunMode == Lanravia.Enum.FunMode.Dictionary)
                {
                    // On the first check in String mode, Param is evaluated as a
                    // Dictionary<string,string> and installed via SetParam. That clears Param and
                    // switches to Dictionary mode, so the next call goes straight to the key
                    // lookup.
                    if (FunMode == Lanravia.Enum.FunMode.String && !string.IsNullOrWhiteSpace(Param))
                    {
                        this.SetParam(EvalHelper.Eval<Dictionary<string, string>>("", Param));
                    }
                    // An evaluation that yields null or an empty dictionary falls through to the
                    // else branch.
                    if (DictionaryList != null && DictionaryList.Count > 0)
                    {
                        // Membership is by key. With {"1":"Red"}, "1" passes but "Red" fails.
                        suc = DictionaryList.ContainsKey(value);
                    }
                    else
                    {
                        // Blank values were accepted earlier, so only "0" can pass here.
                        suc = string.IsNullOrWhiteSpace(value) || value == "0";
                    }
                }
                else if (FunMode == Lanravia.Enum.FunMode.ChosenDisableList)
                {
                    // Unlike ChosenSelectAjax, suc is already false, so scanning needs no reset. A
                    // value matching no enabled item stays rejected.
                    if (ChosenDisableList != null && ChosenDisableList.Count > 0)
                    {
                        foreach (var item in ChosenDisableList)
                        {
                            if (!item.Disabled && item.Value == value)
                            {
                                suc = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        suc = string.IsNullOrWhiteSpace(value) || value == "0";
                    }
                }
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // Reads the selected option's value. The key follows the same formId-length
                // trimming of Name as the other controls.
                return string.Format("\"{0}\":{1}.find(\"option:selected\").val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static DropDownList Simple(string name)
            {
                return new DropDownList(name);
            }
        }

        /// <summary>
        /// Decimal input. CheckValue accepts text decimal.Parse takes, while Max, Min and Scale
        /// hold limits set through the public setters or SetLimit.
        /// </summary>
        public class FloatBox : ControlBase
        {
            /// <summary>
            /// 获取或者设置可以输入的最大值
            /// </summary>
            public decimal Max
            {
                get { return _Max; }
                set { _Max = value; }
            }
            /// <summary>
            /// 获取或者设置可以输入的最小值
            /// </summary>
            public decimal Min
            {
                get { return _Min; }
                set { _Min = value; }
            }
            /// <summary>
            /// 获取或者设置占用的字节数
            /// </summary>
            public long Scale
            {
                get { return _Scale; }
                set { _Scale = value; }
            }

            #region ControlClassProperty

            /// <summary>
            /// 获取或者设置可以输入的最大值 内部字段
            /// </summary>
            private decimal _Max = decimal.MaxValue;
            /// <summary>
            /// 获取或者设置可以输入的最小值 内部字段
            /// </summary>
            private decimal _Min = decimal.MinValue;
            /// <summary>
            /// 获取或者设置占用的字节数 内部字段
            /// </summary>
            private long _Scale = 20;

            #endregion

            /// <summary>
            /// Sets MaxLength to -1 before the kind is assigned. IntBox does the same, while the
            /// other controls here leave MaxLength to the base.
            /// </summary>
            public FloatBox(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.MaxLength = -1;
                base.doNetControl = Lanravia.Enum.DoNetControl.FloatBox;
            }

            /// <summary>
            /// 设置可以输入的范围
            /// </summary>
            /// <param name="max">可以输入的最大值</param>
            /// <param name="min">可以输入的最小值</param>
            /// <param name="scale">占用的字节数</param>
            public ControlBase SetLimit(long scale, decimal min = decimal.MinValue, decimal max = decimal.MaxValue)
            {
                // Scale is required and comes first, and min and max default to the full decimal
                // range. So SetLimit(10) also resets any earlier bounds to decimal.MinValue and
                // decimal.MaxValue.
                this.Scale = scale;
                this.Max = max;
                this.Min = min;
                return this;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                bool suc = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // decimal.Parse uses the current culture and NumberStyles.Number. The
                        // decimal separator therefore depends on the culture, and exponent text
                        // such as "1e3" throws and fails the check.
                        decimal dt = decimal.Parse(value);
                    }
                    catch
                    {
                        suc = false;
                    }
                }
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static FloatBox Simple(string name)
            {
                return new FloatBox(name);
            }
        }

        /// <summary>
        /// Icon input with no server-side check. Any value passes, and the client reads val().
        /// </summary>
        public class IconPicker : ControlBase
        {
            public IconPicker(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.IconPicker;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static IconPicker Simple(string name)
            {
                return new IconPicker(name);
            }
        }

        /// <summary>
        /// Whole-number input checked with long.Parse. Max and Min default to the full long range
        /// and can be set directly or through SetLimit.
        /// </summary>
        public class IntBox : ControlBase
        {
            /// <summary>
            /// 获取或者设置可以输入的最大值
            /// </summary>
            public long Max
            {
                get { return _Max; }
                set { _Max = value; }
            }
            /// <summary>
            /// 获取或者设置可以输入的最小值
            /// </summary>
            public long Min
            {
                get { return _Min; }
                set { _Min = value; }
            }

            #region ControlClassProperty

            /// <summary>
            /// 获取或者设置可以输入的最大值 内部字段
            /// </summary>
            private long _Max = long.MaxValue;
            /// <summary>
            /// 获取或者设置可以输入的最小值 内部字段
            /// </summary>
            private long _Min = long.MinValue;

            #endregion

            public IntBox(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.MaxLength = -1;
                base.doNetControl = Lanravia.Enum.DoNetControl.IntBox;
            }

            /// <summary>
            /// 设置可以输入的范围
            /// </summary>
            /// <param name="max">可以输入的最大值</param>
            /// <param name="min">可以输入的最小值</param>
            public ControlBase SetLimit(long min, long max)
            {
                // Both bounds are stored as given. Note that the parameter order is min then max,
                // while the stored order here is max first.
                this.Max = max;
                this.Min = min;
                return this;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                // Starts true, so blank input passes.
                bool suc = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // Overflow fails too. "9223372036854775808", one above long.MaxValue,
                        // throws OverflowException and is caught. Fractional text such as "1.5"
                        // throws FormatException under the default integer style, so it fails as
                        // well.
                        long i = long.Parse(value);
                    }
                    catch
                    {
                        suc = false;
                    }
                }
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static IntBox Simple(string name)
            {
                return new IntBox(name);
            }
        }

        /// <summary>
        /// Rich-text editor input. Any value passes, and the client reads val() from the element.
        /// </summary>
        public class KindEditor : ControlBase
        {
            public KindEditor(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.KindEditor;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static KindEditor Simple(string name)
            {
                return new KindEditor(name);
            }
            
        }

        /// <summary>
        /// Display-only control. Any value passes, UpdateValue returns false, and there is no
        /// JsGetValue override, so no client read fragment of its own is produced.
        /// </summary>
        public class Literal : ControlBase
        {
            public Literal(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.Literal;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                // false here, unlike the input controls, so the displayed value isn't treated as
                // an edited field.
                return false;
            }

            public static Literal Simple(string name)
            {
                return new Literal(name);
            }
        }

        /// <summary>
        /// Same display-only behaviour as Literal, differing only in the DoNetControl kind it is
        /// tagged with.
        /// </summary>
        public class LiteralNotEncoded : ControlBase
        {
            public LiteralNotEncoded(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.LiteralNotEncoded;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return false;
            }

            public static LiteralNotEncoded Simple(string name)
            {
                return new LiteralNotEncoded(name);
            }
        }

        /// <summary>
        /// Password input with no content check. Any value passes, and the client reads val() like
        /// a plain text box.
        /// </summary>
        public class PassWord : ControlBase
        {
            public PassWord(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.PassWord;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static PassWord Simple(string name)
            {
                return new PassWord(name);
            }
        }

        /// <summary>
        /// Radio group. Elements are found by the name attribute instead of the base lookup, and an
        /// empty value fails CheckValue, so a choice is required.
        /// </summary>
        public class RadioList : ControlBase
        {
            private Lanravia.Enum.FunMode _FunMode;
            public Lanravia.Enum.FunMode FunMode
            {
                get { return _FunMode; }
                protected set { _FunMode = value; }
            }

            public RadioList(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.RadioList;
                _FunMode = Lanravia.Enum.FunMode.String;
            }

            /// <summary>
            /// Stores the list and switches to list mode. Param stays in place, but it is not
            /// evaluated in this mode.
            /// </summary>
            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                this.ChosenDisableList = chosenDisableList;
                this.DictionaryList = null;
                _FunMode = Lanravia.Enum.FunMode.ChosenDisableList;
                return this;
            }
            /// <summary>
            /// Installs a dictionary and clears Param, so a Param evaluated by CheckValue isn't
            /// evaluated again.
            /// </summary>
            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                this.DictionaryList = dictionaryList;
                this.ChosenDisableList = null;
                this.Param = null;
                _FunMode = Lanravia.Enum.FunMode.Dictionary;
                return this;
            }
            public override ControlBase SetParam(string param)
            {
                this.Param = param;
                this.DictionaryList = null;
                _FunMode = Lanravia.Enum.FunMode.String;
                return this;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                // Starts false, so an unhandled FunMode, or a value matching nothing, is rejected.
                bool suc = false;
                // Null or empty fails outright, unlike the other list controls where blank passes.
                // Whitespace-only text goes on to the mode checks.
                if (string.IsNullOrEmpty(value))
                {
                    suc = false;
                }
                else if (FunMode == Lanravia.Enum.FunMode.String || FunMode == Lanravia.Enum.FunMode.Dictionary)
                {
                    // Same lazy evaluation as DropDownList. Afterwards Param is cleared and
                    // FunMode is Dictionary.
                    if (FunMode == Lanravia.Enum.FunMode.String && !string.IsNullOrWhiteSpace(Param))
                    {
                        this.SetParam(EvalHelper.Eval<Dictionary<string, string>>("", Param));
                    }
                    if (DictionaryList != null && DictionaryList.Count > 0)
                    {
                        // The value must equal a key exactly under the dictionary's comparer, so
                        // with {"M":"Male"}, "M" passes and "Male" fails.
                        suc = DictionaryList.ContainsKey(value);
                    }
                    else
                    {
                        // With no options, only whitespace-only text passes. "0" isn't treated as
                        // a no-selection value here.
                        suc = string.IsNullOrWhiteSpace(value);
                    }
                }
                else if (FunMode == Lanravia.Enum.FunMode.ChosenDisableList)
                {
                    if (ChosenDisableList != null && ChosenDisableList.Count > 0)
                    {
                        foreach (var item in ChosenDisableList)
                        {
                            if (!item.Disabled && item.Value == value)
                            {
                                suc = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Same fallback as the dictionary branch: with an empty or null list, a
                        // value with visible characters fails.
                        suc = string.IsNullOrWhiteSpace(value);
                    }
                }
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // Uses Name itself rather than GetJqueryElement and appends :checked, so the
                // expression yields the checked radio's value, or undefined when none is checked.
                // For Name "f1_Sex" and formId "f1_", it emits
                // "Sex":$("input[type=\"radio\"][name=\"f1_Sex\"]:checked").val(), with the
                // untrimmed name in the selector.
                return string.Format("\"{0}\":$(\"input[type=\\\"radio\\\"][name=\\\"{1}\\\"]:checked\").val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), Name);
            }

            /// <summary>
            /// 给控件默认赋值的js代码
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override string JsSetDefaultValue(string value)
            {
                return base.JsSetDefaultValues(value);
            }

            /// <summary>
            /// 用来取得控制的jQuery实体
            /// </summary>
            /// <returns></returns>
            public override string GetJqueryElement()
            {
                // Matches every radio input sharing the control's Name, so jQuery calls on the
                // result act on the whole group.
                return "$(\"input[type=\\\"radio\\\"][name=\\\"" + Name + "\\\"]\")";
            }

            public static RadioList Simple(string name)
            {
                return new RadioList(name);
            }
        }

        /// <summary>
        /// Permissive select. A value passes unless, in list mode, it equals the Value of a
        /// disabled item.
        /// </summary>
        public class SelectCreatDisable : ControlBase
        {
            private Lanravia.Enum.FunMode _FunMode;
            public Lanravia.Enum.FunMode FunMode
            {
                get { return _FunMode; }
                protected set { _FunMode = value; }
            }

            public SelectCreatDisable(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.SelectCreatDisable;
                FunMode = Lanravia.Enum.FunMode.String;
            }

            /// <summary>
            /// Switches to list mode, the only mode in which CheckValue rejects anything.
            /// </summary>
            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                this.ChosenDisableList = chosenDisableList;
                this.DictionaryList = null;
                FunMode = Lanravia.Enum.FunMode.ChosenDisableList;
                return this;
            }
            /// <summary>
            /// Converts the dictionary into enabled items, as ChosenSelectDisable does. Since none
            /// are disabled, a dictionary-configured control accepts every value.
            /// </summary>
            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                this.DictionaryList = null;
                this.Param = null;
                List<ChosenDisableModel> items = new List<ChosenDisableModel>();
                if (dictionaryList != null)
                {
                    foreach (var item in dictionaryList)
                    {
                        items.Add(new ChosenDisableModel
                        {
                            Disabled = false,
                            Title = item.Value,
                            Value = item.Key
                        });
                    }
                }
                // Hands the converted list to the list overload, which sets ChosenDisableList
                // mode.
                return SetParam(items);
            }
            /// <summary>
            /// In String mode, CheckValue doesn't read Param at all, so every value passes.
            /// </summary>
            public override ControlBase SetParam(string param)
            {
                this.Param = param;
                this.DictionaryList = null;
                FunMode = Lanravia.Enum.FunMode.String;
                return this;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                // Starts true, so blank text and anything not listed as disabled passes.
                bool suc = true;
                if (string.IsNullOrWhiteSpace(value))
                {
                    suc = true;
                }
                else if (_FunMode == Lanravia.Enum.FunMode.ChosenDisableList && ChosenDisableList != null && ChosenDisableList.Count > 0 && ChosenDisableList.Any(m => m.Disabled && value == m.Value))
                {
                    // Only a value listed as disabled is rejected. With an item {Value "2",
                    // Disabled true}, "2" fails, while "7", which appears in no item, passes.
                    suc = false;
                }

                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.find(\"option:selected\").val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static SelectCreatDisable Simple(string name)
            {
                return new SelectCreatDisable(name);
            }
        }

        /// <summary>
        /// Display-only image. Any value passes, UpdateValue is false, and there is no JsGetValue
        /// override.
        /// </summary>
        public class ShowImage : ControlBase
        {
            public ShowImage(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.ShowImage;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return false;
            }

            public static ShowImage Simple(string name)
            {
                return new ShowImage(name);
            }
            
        }
       
        /// <summary>
        /// Display-only link, with the same behaviour as ShowImage: no check, no write-back flag,
        /// and no client read fragment of its own.
        /// </summary>
        public class ShowLink : ControlBase
        {
            public ShowLink(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.ShowLink;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return false;
            }

            public static ShowLink Simple(string name)
            {
                return new ShowLink(name);
            }
        }

        /// <summary>
        /// Checkbox-backed toggle whose server value is the text form of a boolean.
        /// </summary>
        public class Switch : ControlBase
        {
            public Switch(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.Switch;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                bool suc = true;
                // bool.ToString gives "True" and "False", which are lowercased here. Both sides
                // are lowered, so "TRUE" and "false" pass, while "1", "on" or "" fail.
                if (value.ToLower() != true.ToString().ToLower() && value.ToLower() != false.ToString().ToLower())
                {
                    suc = false;
                }
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // is(':checked') produces a JavaScript boolean rather than the input's value
                // attribute, so the member reads true or false.
                return string.Format("\"{0}\":{1}.is(':checked')" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            /// <summary>
            /// 给控件默认赋值的js代码
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override string JsSetDefaultValue(string value)
            {
                return base.JsSetDefaultValues(value);
            }
            /// <summary>
            /// 用来取得控制的jQuery实体
            /// </summary>
            /// <returns></returns>
            public override string GetJqueryElement()
            {
                // Matches checkbox inputs named Name. Both JsGetValue and the jQuery element used
                // elsewhere point at this checkbox.
                return "$(\"input[type=\\\"checkbox\\\"][name=\\\"" + Name + "\\\"]\")";
            }

            public static Switch Simple(string name) 
            {
                return new Switch(name);
            }
        }

        /// <summary>
        /// Multi-line text input with no server-side check. The client reads val() unchanged.
        /// </summary>
        public class TextArea : ControlBase
        {
            public TextArea(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.TextArea;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static TextArea Simple(string name)
            {
                return new TextArea(name);
            }
        }

        /// <summary>
        /// Code-editor text area. It is checked and read like TextArea and differs only in its
        /// DoNetControl kind.
        /// </summary>
        public class TextAreaCodeMirror : ControlBase
        {
            public TextAreaCodeMirror(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.TextAreaCodeMirror;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static TextAreaCodeMirror Simple(string name)
            {
                return new TextAreaCodeMirror(name);
            }
        }

        /// <summary>
        /// Multi-line text stored with HTML line breaks. The client turns newlines into &lt;br
        /// /&gt; when reading, and JsSetDefaultValue turns them back before writing.
        /// </summary>
        public class TextAreaEval : ControlBase
        {
            public TextAreaEval(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.TextAreaEval;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // CRLF is replaced before lone LF, so "a\r\nb" becomes a single "a<br />b". If LF
                // were replaced first, a stray carriage return would be left before each break.
                return string.Format("\"{0}\":{1}.val().replace(/\\r\\n/g,'<br />') .replace(/\\n/g,'<br />')" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            /// <summary>
            /// 给控件默认赋值的js代码
            /// 用于js新打开一个dialog入口时向页面赋默认值，关闭后可将原始数据写回页面
            /// 需要在Edit.aspx的window.INIT_CONTROL_VALUES方法内调用
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override string JsSetDefaultValue(string value)
            {
                // Null becomes empty, and both "<br />" and "<br>" map to Environment.NewLine, so
                // either form of "a<br />b" becomes two lines. This calls base.JsSetDefaultValue,
                // unlike the list controls, which use JsSetDefaultValues.
                return base.JsSetDefaultValue((value ?? "").Replace("<br />", SysEnvironment.NewLine).Replace("<br>", SysEnvironment.NewLine));
            }

            public static TextAreaEval Simple(string name)
            {
                return new TextAreaEval(name);
            }
        }

        /// <summary>
        /// Single-line text input with no server-side check, read on the client through val().
        /// </summary>
        public class TextBox : ControlBase
        {
            public TextBox(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.TextBox;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static TextBox Simple(string name)
            {
                return new TextBox(name);
            }
        }

        /// <summary>
        /// Rich-text editor input. Any value passes, and the client reads val().
        /// </summary>
        public class UEditor : ControlBase
        {
            public UEditor(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.UEditor;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                return true;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static UEditor Simple(string name) {
                return new UEditor(name);
            }

        }

        /// <summary>
        /// File upload restricted to the apk UploadType. SetParam carries JSON upload options, and
        /// CheckValue checks the extension of the value.
        /// </summary>
        public class UploaderAPK : ControlBase
        {
            /// <summary>
            /// 类型
            /// </summary>
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.apk;
            /// <summary>
            /// Starts as a default-constructed instance, so it is non-null before any SetParam
            /// call.
            /// </summary>
            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();
            /// <summary>
            /// Blank text, JSON that fails to parse, and JSON that yields null all leave the
            /// current UploadFileOption unchanged, because exceptions are swallowed. This override
            /// doesn't store the string in Param.
            /// </summary>
            public override ControlBase SetParam(string param)
            {
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        UploadFileOption option = JsonHelper.StringToJson<UploadFileOption>(param);
                        if (option != null)
                        {
                            this.UploadFileOption = option;
                        }
                    }
                    catch { }
                }
                return this;
            }

            #region ControlClassProperty
            /// <summary>
            /// Backing field for successFun. It starts empty, and its setter is protected, so only
            /// this type or a derived one can change it.
            /// </summary>
            private string _successFun = string.Empty;
            public string successFun
            {
                get { return _successFun; }
                protected set { _successFun = value; }
            }
            #endregion

            public UploaderAPK(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                base.doNetControl = Lanravia.Enum.DoNetControl.UploaderAPK;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                bool suc = true;
                // Blank values pass. Otherwise GetFileExts pulls the extension information from
                // the value, and CheckExtCan tests it against the apk upload type.
                if (!string.IsNullOrWhiteSpace(value) && !UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(value)))
                {
                    suc = false;
                }
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 重新js获取值（由于DoNet传输复杂数据时取得值都是字符串，所有重写此方法）
            /// </summary>
            /// <param name="formId">可以为null，留空等于没传</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + SysEnvironment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }

            public static UploaderAPK Simple(string name) {
                return new UploaderAPK(name);
            }
            
        }

        public partial class UploaderExcel : ControlBase
        {
            /// <summary>
            /// 类型
            /// </summary>
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.excel;
            /// <summary>
            /// Default-constructed, so options exist before SetParam supplies JSON.
            /// </summary>
            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();
            /// <summary>
            /// Same JSON handling as UploaderAPK: blank, unparsable or null input keeps the
            /// existing options, and errors are swallowed.
            /// </summary>
            public override ControlBase SetParam(string param)
            {
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        UploadFileOption option = JsonHelper.StringToJson<UploadFileOption>(param);
                        if (option != null)
                        {
                            this.UploadFileOption = option;
                        }
                    }
                    catch { }
                }
                return this;
            }

            public UploaderExcel(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                // The base constructor is handed Default, and the UploaderExcel kind is set on
                // return.
                base.doNetControl = Lanravia.Enum.DoNetControl.UploaderExcel;
            }

            /// <summary>
            /// 检查值（在UI输入框提供了安全性检查时才重写此方法）
            /// 如果检查不通过则返回false
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                bool suc = true;
                // Blank values pass. Otherwise the extensions taken from the value must be allowed
                // for the excel upload type.
                if (!string.IsNullOrWhiteSpace(value) && !UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(value)))
                {
                    suc = false;
                }
                return suc;
            }

            /// <summary>
            /// 文本框的值是否自动更新到dataContext
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                return true;
            }
        }
        #endregion
    }
}
