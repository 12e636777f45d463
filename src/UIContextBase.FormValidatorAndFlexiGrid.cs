/*
 * Describes form fields and data grids for the front end, and checks posted form values on the
 * server. FormValidator holds layout widths, submit settings and a list of FormValidatorItem
 * entries. Its Check walks that list in order and stops at the first failing item. For each item,
 * Check asks the item's ToControl result whether the value is updatable and valid. It then runs
 * the item's attached validators in a fixed order. FlexiGrid gathers grid columns, buttons,
 * searches and request settings through chainable setters, and FlexiGrid<T> adds a map from column
 * names to sort expressions.
 */
using Lanravia;
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;

namespace Lanravia
{
    /// <summary>
    /// 前端Ui上下文
    /// </summary>
    public abstract partial class UIContextBase 
    {
        /// <summary>
        /// 表单验证器
        /// </summary>
        public partial class FormValidator
        {
            /// <summary>
            /// 表格布局宽度xs
            //响应宽度小于768px
            /// </summary>
            public int XS { get; set; } = 12;

            /// <summary>
            /// 表格布局宽度sm
            /// 响应宽度大于768px
            /// </summary>
            public int SM768 { get; set; } = 12;

            /// <summary>
            /// 表格布局宽度md
            /// 响应宽度大于992px
            /// </summary>
            public int MD992 { get; set; } = 12;

            /// <summary>
            /// 表格布局宽度lg
            /// 响应宽度大于1200px
            /// </summary>
            public int LG1200 { get; set; } = 12;

            /// <summary>
            /// 标题
            /// </summary>
            private string _Title = string.Empty;
            /// <summary>
            /// PostFormValidator方法
            /// </summary>
            private string _Command = string.Empty;
            /// <summary>
            /// 表单组名
            /// </summary>
            private string _GroupName = string.Empty;
            /// <summary>
            /// 表单Id
            /// </summary>
            private string _Form = "form1";
            /// <summary>
            /// 皮肤
            /// </summary>
            private string _Theme = "default";
            /// <summary>
            /// 表单元素翻译开关 默认开启
            /// </summary>
            public bool FormTranslate { get; private set; } = true;
            /// <summary>
            /// 表单验证器数组
            /// </summary>
            private IList<FormValidatorItem> _formValidatorArray = new List<FormValidatorItem>();

            /// <summary>
            /// 控制器名
            /// </summary>
            public string Controller { get; set; } = "ApiManager";
            /// <summary>
            /// 方法名
            /// </summary>
            private string _Action = string.Empty;
            /// <summary>
            /// 参数
            /// </summary>
            private string _Parm = string.Empty;
            /// <summary>
            /// 成功响应码
            /// </summary>
            private string _SuccessCode = string.Empty;
            /// <summary>
            /// 提交按钮ID
            /// </summary>
            private string _PostBtn = string.Empty;
            /// <summary>
            /// 是否异步
            /// </summary>
            private bool _IsAsync = true;
            /// <summary>
            /// 是否监听回车
            /// </summary>
            private bool _SetEnterClick = true;
            /// <summary>
            /// 是否展示加载
            /// </summary>
            private bool _IsShowLoading = true;
            /// <summary>
            /// 提交前执行函数
            /// </summary>
            private string _BeforeFunction = string.Empty;
            /// <summary>
            /// 回调前执行函数
            /// </summary>
            private string _CallBackBeforeFunction = string.Empty;
            /// <summary>
            /// 是否后台零时提交
            /// </summary>
            public bool IsBackgroundPost { get; set; } = true;
            /// <summary>
            /// 构造函数初始化
            /// </summary>
            /// <param name="strTitle"></param>
            /// <param name="strCommand"></param>
            public FormValidator(string strTitle, string strCommand)
            {
                // Only the title and command come from the constructor. Every other setting keeps
                // its field default until a setter changes it: form "form1", theme "default",
                // async posting, loading display and Enter-key submit all on.
                _Title = strTitle;
                _Command = strCommand;
            }
            /// <summary>
            /// 获取当前支持的语言对应的提示
            /// </summary>
            /// <param name="lang"></param>
            /// <returns></returns>
            public virtual string getAjaxPrompt(long lang)
            {
                // The language code is compared with the Language values cast to long. Any code
                // other than Zh_Tw or En, including 0, gets the simplified Chinese prompt.
                if (lang == (long)Lanravia.Enum.Language.Zh_Tw)
                {
                    // The Zh_Tw code gets the traditional Chinese form of the same waiting prompt.
                    return "正在進行驗證，請等待...";
                }
                if (lang == (long)Lanravia.Enum.Language.En)
                {
                    // The En code gets the English wording of the prompt.
                    return "Ongoing verification, please wait...";
                }
                return "正在进行验证，请等待...";
            }
            /// <summary>
            /// 设置表单ajax验证
            /// </summary>
            /// <param name="action">方法名</param>
            /// <param name="parm">参数</param>
            /// <param name="successCode">成功响应码</param>
            /// <param name="postBtn">默认是表单组为ID的提交按钮</param>
            /// <param name="setEnterClick">默认开启支持试用时回车提交</param>
            /// <param name="callBackBeforeFunction">设置回调前执行函数</param>
            /// <param name="beforeFunction">设置提交前执行函数</param>
            /// <param name="isAsync">是否异步</param>
            /// <param name="isShowLoading">是否展示加载过程</param>
            /// <returns></returns>
            public virtual FormValidator SetPostFormValidator(string action, string parm = "", string successCode = null, string postBtn = "", bool setEnterClick = false,
                string callBackBeforeFunction = "", string beforeFunction = "", bool isAsync = true, bool isShowLoading = true)
            {
                // All submit settings are replaced in one call, with nothing merged from earlier
                // values. successCode defaults to null, so a call that leaves it out stores null
                // over the field's empty-string default. setEnterClick defaults to false here,
                // while the field starts as true, so calling this method with default arguments
                // turns Enter-key submit off.
                _Action = action;
                _Parm = parm;
                _SuccessCode = successCode;
                // A null, empty or whitespace-only postBtn falls back to an id selector built from
                // GroupName. For example, a group name "user" gives "#btnupdateuser". GroupName is
                // read once, at this moment, and concatenated into a new string. Changing the
                // group later does not change the stored button selector unless this method is
                // called again.
                if (!string.IsNullOrWhiteSpace(postBtn))
                {
                    _PostBtn = postBtn;
                }
                else
                {
                    _PostBtn = "#btnupdate" + GroupName;
                }
                // Each remaining flag and function name is copied as given. Empty function names
                // are stored as empty strings rather than being skipped.
                _SetEnterClick = setEnterClick;
                _IsAsync = isAsync;
                _IsShowLoading = isShowLoading;
                this._BeforeFunction = beforeFunction;
                this._CallBackBeforeFunction = callBackBeforeFunction;
                // Returning the same instance lets this call be chained with other configuration
                // calls.
                return this;
            }

            /// <summary>
            /// 表单验证整合
            /// </summary>
            /// <param name="model"></param>
            /// <param name="isdouble">体验模式的时候默认跳过所有验证，否则进行判断</param>
            public virtual ResultModel Check(IModels model,bool isdouble = false)
            {
                // The result starts as a success with the key "checksuccess". It stays that way
                // when no item fails, so a form with no validators always passes.
                ResultModel rt = ResultModel.Creat(Command).Set(true, "checksuccess", "验证通过！");
                // The null model is only examined inside this guard. With a null or empty
                // validator list, Check returns success even when model is null.
                if (this != null && formValidatorArray != null && formValidatorArray.Count > 0)
                {
                    // A null model with at least one validator fails at once with the key
                    // "checkloadnull", before any item is looked at.
                    if (model == null)
                    {
                        rt.Set(false, "checkloadnull", "初始化信息失败！");
                    }
                    else
                    {
                        // Items are checked in list order, and each call receives the result
                        // returned by the previous one. Because of the break below, only the first
                        // failing item's message reaches the caller. Items after it are never
                        // checked, so their validators do not run.
                        foreach(FormValidatorItem li in formValidatorArray)
                        {
                            rt = Check(rt,li,model, isdouble);
                            //同一个时刻只处理一种验证
                            if (!rt.success)
                            {
                                break;
                            }
                        }
                    }
                }
                return rt;
            }

            /// <summary>
            /// 是不是需要进行选择的类型
            /// </summary>
            /// <param name="doNetControl"></param>
            /// <returns></returns>
            public static bool IsSelect(DoNetControl doNetControl)
            {
                //下拉框必选
                switch (doNetControl)
                {
                    //除了select因为存在可选的情况
                    case DoNetControl.ChosenSelect:
                    case DoNetControl.ChosenSelectDisable:
                    case DoNetControl.ChosenSelectAjax:
                        // Only the three Chosen select variants return true. Check uses this to
                        // treat the value "0" from these controls like an empty value on optional
                        // fields. A plain select, or any other control type, reaches the default
                        // branch and returns false.
                        return true;
                    default:
                        break;
                }
                // Reached for every control type not listed above, so those types never get the
                // "0"-as-empty treatment.
                return false;
            }
            /// <summary>
            /// 单个验证器的验证
            /// </summary>
            /// <param name="li"></param>
            /// <param name="model"></param>
            /// <param name="rt"></param>
            /// <param name="isdouble">体验模式的时候默认跳过所有验证，否则进行判断</param>
            public virtual ResultModel Check(ResultModel rt, FormValidatorItem li, IModels model, bool isdouble = false)
            {
                // Validation runs only when the item exists, is not disabled, and its control
                // reports UpdateValue as true. ToControl is called with no form prefix, so the
                // control's name is the bare item name. The rebuild test in ToControl then depends
                // only on isChange and on whether a control has already been built.
                if (li != null && !li.Disable && li.ToControl().UpdateValue())
                {
                    // The value is looked up in the model by the item's name. A missing or null
                    // value becomes an empty string, so the checks below never see null.
                    string val = model.Get(li.name)?.ToString() ?? "";
                    // A required item (empty is false) with a blank or whitespace value fails with
                    // the key formed from the name plus "_onempty" and the onempty text. For
                    // example, an item named "Phone" gives "Phone_onempty". No other validator
                    // runs for it.
                    if (!li.empty && string.IsNullOrWhiteSpace(val))
                    {
                        rt.Set(false, li.name + "_onempty", li.onempty);
                    }
                    else
                    {
                        //接收空值验证
                        //空值不验证
                        //非常重要！
                        if (li.empty)
                        {
                            // On an optional item, a blank value passes at once with the oncorrect
                            // text, and the method returns before any validator runs. For a Chosen
                            // select, the value "0" is treated the same way. Example: an optional
                            // ChosenSelect posting "0" passes here, but a plain select posting "0"
                            // goes on to the validators.
                            if (string.IsNullOrWhiteSpace(val) || (IsSelect(li.doNetControl) && val == "0"))
                            {
                                rt.Set(true, li.name + "_oncorrect", li.oncorrect);
                                return rt;
                            }
                        }

                        //这个模块不允许包含二进制的内容否则因为数据量过大很容易影响系统性能
                        if (li.doNetControl.ToString().ToLower().Contains("kindeditor") && val.Contains("data:image/"))
                        {
                            // The control type's name is lowercased and searched for "kindeditor".
                            // A matching editor value that contains "data:image/" fails with a
                            // message template plus a map from {TITLE} to the item's title. All
                            // later validators are skipped for that value.
                            rt.Set(false, "formvalidator_onwarncontent", new KeyValuePair<string, MyDictionary<string, object>>("{TITLE}不允许包含data:image/这样的疑似二进制图片数据", new MyDictionary<string, object>
                            {
                                { "{TITLE}",li.title},
                            }));
                        }
                        else
                        {
                            //类型验证
                            if (li.inputValidator != null)
                            {
                                // The input-type validator runs first and gets the raw string
                                // value. Each validator after it runs only while the result is
                                // still a success, so this order decides which message is reported
                                // when several rules would fail.
                                rt = li.inputValidator.Check(rt, li.name, val);
                            }
                            //正则验证
                            if (rt.success && li.regexValidator != null)
                            {
                                // The regex validator also works on the string value only, and
                                // only if the input-type check left the result successful.
                                rt = li.regexValidator.Check(rt, li.name, val);
                            }
                            //比较同值验证
                            if (rt.success && li.compareValidator != null)
                            {
                                // The compare validator receives the whole model instead of the
                                // single value, so it can read another field by name, for example
                                // a confirmation field to match against.
                                rt = li.compareValidator.Check(rt, li.name, model);
                            }
                            //密码验证
                            if (rt.success && li.passwordValidator != null)
                            {
                                // The password validator likewise gets the whole model, and runs
                                // only after the compare check has passed.
                                rt = li.passwordValidator.Check(rt, li.name, model);
                            }
                            //自定义函数验证
                            if (rt.success && li.functionValidator != null)
                            {
                                // The custom function validator runs after the built-in checks. It
                                // also gets the whole model, so its rule can span several fields.
                                rt = li.functionValidator.Check(rt, li.name, model);
                            }
                            //ajax验证
                            if (rt.success && li.ajaxValidator != null)
                            {
                                // The ajax validator comes last among the attached validators. It
                                // runs only when every earlier check has passed.
                                rt = li.ajaxValidator.Check(rt, li.name, model);
                            }
                            //控件的验证器
                            if (rt.success && !li.ToControl().CheckValue(val))
                            {
                                // The control's own CheckValue is the final test on the string
                                // value. A failure uses the key formed from the name plus
                                // "_onfocus" and the onfocus text as the message.
                                rt.Set(false, li.name + "_onfocus", li.onfocus);
                            }
                        }
                    }
                }
                else if (li.Disable)
                {
                    // A disabled item never fails in this method. If the posted value differs from
                    // defaultvalue, the result is set to success with the oncorrect text. If the
                    // value equals defaultvalue, the incoming result is returned unchanged.
                    if (li.defaultvalue != (model.Get(li.name)?.ToString() ?? ""))
                    {
                        rt.Set(true, li.name + "_oncorrect", li.oncorrect);
                    }
                }
                // The same result object that came in, or a validator's returned one, goes back to
                // the caller. Check(IModels) feeds it into the next item.
                return rt;
            }
        }
        /// <summary>
        /// 表单验证器项
        /// </summary>
        public class FormValidatorItem
        {
            #region 本地变量

            /// <summary>
            /// 值是否改变了
            /// </summary>
            private bool _isChange = true;
            /// <summary>
            /// 名字
            /// </summary>
            private string _name = string.Empty;
            /// <summary>
            /// 标题
            /// </summary>
            private string _title = string.Empty;
            /// <summary>
            /// 控件类型
            /// </summary>
            private DoNetControl _doNetControl;
            /// <summary>
            /// 是不是_display显示出来
            /// </summary>
            private bool _Display = true;
            /// <summary>
            /// 只读
            /// </summary>
            private bool _Readonly = false;
            /// <summary>
            /// 禁用
            /// </summary>
            private bool _Disable = false;
            /// <summary>
            /// 参数
            /// </summary>
            private string _param = string.Empty;
            /// <summary>
            /// 展示时提示
            /// </summary>
            private string _onshow = string.Empty;
            /// <summary>
            /// 输入框获取焦点时提示
            /// </summary>
            private string _onfocus = string.Empty;
            /// <summary>
            /// 输入框通过验证是提示
            /// </summary>
            private string _oncorrect = "　";
            /// <summary>
            /// 输入框为空时提示
            /// </summary>
            private string _onempty = string.Empty;
            /// <summary>
            /// 接收null值验证
            /// </summary>
            private bool _empty = true;
            /// <summary>
            /// 默认值
            /// </summary>
            private string _defaultvalue = string.Empty;
            /// <summary>
            /// 提示的样式
            /// </summary>
            private string _tipcss = string.Empty;

            /// <summary>
            /// 控件的class样式
            /// </summary>
            private string _cssClass = string.Empty;
            /// <summary>
            /// Backs the ajax property and SetIsAjAx. Neither of them sets isChange.
            /// </summary>
            private bool _ajax;

            #region 响应式布局宽度类
            /// <summary>
            /// 表格布局宽度xs
            //响应宽度小于768px
            /// </summary>
            public int XS { get; set; } = 12;

            /// <summary>
            /// 表格布局宽度sm
            /// 响应宽度大于768px
            /// </summary>
            public int SM768 { get; set; } = 12;

            /// <summary>
            /// 表格布局宽度md
            /// 响应宽度大于992px
            /// </summary>
            public int MD992 { get; set; } = 12;

            /// <summary>
            /// 表格布局宽度lg
            /// 响应宽度大于1200px
            /// </summary>
            public int LG1200 { get; set; } = 12;

            #endregion

            /// <summary>
            /// 选择框可选控制属性
            /// </summary>
            protected IList<ChosenDisableModel> _ChosenDisableList;
            /// <summary>
            /// 通过字典转换数据源
            /// </summary>
            protected Dictionary<string, string> _DictionaryList;
            /// <summary>
            /// 通过数据库表查询数据源
            /// </summary>
            protected IList<CheckTableList> _CheckTableList;
            /// <summary>
            /// 输入类型验证器
            /// </summary>
            private InputValidator _inputValidator;
            /// <summary>
            /// ajax验证器
            /// </summary>
            private ajaxValidator _ajaxValidator;
            /// <summary>
            /// 比较验证器
            /// </summary>
            private CompareValidator _compareValidator;
            /// <summary>
            /// 自定义函数验证器
            /// </summary>
            private FunctionValidator _functionValidator;
            /// <summary>
            /// 密码验证器
            /// </summary>
            private PasswordValidator _passwordValidator;
            /// <summary>
            /// 正则表达式验证器
            /// </summary>
            private RegexValidator _regexValidator;
            /// <summary>
            /// 数据源处理模式 -参数的时候String
            /// </summary>
            protected FunMode _FunMode;

            /// <summary>
            /// 绑定的控件对象(用于保持数据库交互时将已经创建的对象保存下来使用而不是通过每次都生成来满足体验模式等修改模式)
            /// </summary>
            private ControlBase _Control;

            #endregion
            /// <summary>
            /// 值是否改变
            /// </summary>
            public bool isChange { get { return _isChange; } }
            /// <summary>
            /// 名字
            /// </summary>
            public string name { get { return _name; } }

            /// <summary>
            /// 标题
            /// </summary>
            public string title { get { return _title; } }

            /// <summary>
            /// 控件类型
            /// </summary>
            public DoNetControl doNetControl { get { return _doNetControl; } }
            /// <summary>
            /// 只读
            /// </summary>
            public bool Readonly { get { return _Readonly; } set { _Readonly = value; } }
            /// <summary>
            /// 禁用
            /// </summary>
            public bool Disable { get { return _Disable; } set { _Disable = value; } }

            /// <summary>
            /// 是不是_display显示出来
            /// </summary>
            public bool Display { get { return _Display; } set { _Display = value; } }

            /// <summary>
            /// 参数
            /// </summary>
            public string param { get { return _param; } set { _param = value; } }

            /// <summary>
            /// 展示时提示
            /// </summary>
            public string onshow { get { return _onshow; } set { _onshow = value; } }
            /// <summary>
            /// 输入框获取焦点时提示
            /// </summary>
            public string onfocus { get { return _onfocus; } set { _onfocus = value; } }
            /// <summary>
            /// 输入框通过验证是提示
            /// </summary>
            public string oncorrect { get { return _oncorrect; } set { _oncorrect = value; } }
            /// <summary>
            /// 输入框为空时提示
            /// </summary>
            public string onempty { get { return _onempty; } set { _onempty = value; } }
            /// <summary>
            /// 接收null值验证
            /// </summary>
            public bool empty { get { return _empty; } set { _empty = value; } }

            /// <summary>
            /// 默认值
            /// </summary>
            public string defaultvalue { get { return _defaultvalue; } set { _defaultvalue = value; } }

            /// <summary>
            /// 提示的样式
            /// </summary>
            public string tipcss { get { return _tipcss; } set { _tipcss = value; } }

            /// <summary>
            /// 控件的class样式
            /// </summary>
            public string cssClass { get { return _cssClass; } set { _cssClass = value; } }

            /// <summary>
            /// ajax选择框
            /// </summary>
            public bool ajax { get { return _ajax; } set { _ajax = value; } }

            /// <summary>
            /// 选择框可选控制属性
            /// </summary>
            public IList<ChosenDisableModel> ChosenDisableList { get { return _ChosenDisableList; } }
            /// <summary>
            /// 通过字典转换数据源
            /// </summary>
            public Dictionary<string, string> DictionaryList { get { return _DictionaryList; } }
            /// <summary>
            /// 通过数据库表查询数据源
            /// </summary>
            public IList<CheckTableList> CheckTableList { get { return _CheckTableList; } }

            /// <summary>
            /// 输入类型验证器
            /// </summary>
            public InputValidator inputValidator
            {
                get
                {
                    // Reading the input-type validator here is how ToControl finds a Size-type
                    // maximum length.
                    return _inputValidator;
                }

                set
                {
                    // Assigning through this setter does not set isChange. SetInputValidator does
                    // set it, and that flag is one of the conditions that makes ToControl rebuild
                    // the control with the new length.
                    _inputValidator = value;
                }
            }
            /// <summary>
            /// ajax验证器
            /// </summary>
            public ajaxValidator ajaxValidator
            {
                get
                {
                    // Read by Check, which runs the ajax validator last among the attached
                    // validators.
                    return _ajaxValidator;
                }

                set
                {
                    // Setting the ajax validator does not set isChange, since ToControl does not
                    // read it.
                    _ajaxValidator = value;
                }
            }
            /// <summary>
            /// 比较验证器
            /// </summary>
            public CompareValidator compareValidator
            {
                get
                {
                    // Read by Check after the input, regex checks have passed.
                    return _compareValidator;
                }

                set
                {
                    // Replacing the compare validator leaves isChange as it was.
                    _compareValidator = value;
                }
            }
            /// <summary>
            /// 自定义函数验证器
            /// </summary>
            public FunctionValidator functionValidator
            {
                get
                {
                    // Read by Check after the password validator has passed.
                    return _functionValidator;
                }

                set
                {
                    // Replacing the function validator leaves isChange as it was.
                    _functionValidator = value;
                }
            }
            /// <summary>
            /// 密码验证器
            /// </summary>
            public PasswordValidator passwordValidator
            {
                get
                {
                    // Read by Check after the compare validator has passed.
                    return _passwordValidator;
                }

                set
                {
                    // Replacing the password validator leaves isChange as it was.
                    _passwordValidator = value;
                }
            }
            /// <summary>
            /// 正则表达式验证器
            /// </summary>
            public RegexValidator regexValidator
            {
                get
                {
                    // Read by Check right after the input-type validator, with the same string
                    // value.
                    return _regexValidator;
                }

                set
                {
                    // Replacing the regex validator leaves isChange as it was.
                    _regexValidator = value;
                }
            }

            /// <summary>
            /// 设置表单布局
            /// 支持大平板三列显示，pc两列显示，平板一列显示，手机0.8列显示
            /// 使用响应式布局
            /// <para>大平板：大于1200px布局为 LG1200</para>
            /// <para>pc端：大于992px布局为 MD992</para>
            /// <para>平板：大于768px布局为 SM768</para>
            /// <para>手机端：小于768px布局为 XS</para>
            /// </summary>
            /// <param name="lg">大平板端总列数3列/pc端2列/平板1列/手机0.8列</param>
            /// <returns></returns>
            public virtual FormValidatorItem SetAllLayout(int lg = 12)
            {
                // Values outside 1 to 12 fall back to 12, and the result is copied to all four
                // widths. For example, SetAllLayout(4) sets LG1200, MD992, SM768 and XS to 4.
                // SetAllLayout(0) or SetAllLayout(13) sets all of them to 12.
                LG1200 = lg < 1 || lg > 12 ? 12 : lg;
                MD992 = LG1200;
                SM768 = LG1200;
                XS = LG1200;

                return this;
            }

            /// <summary>
            /// 设置表单布局
            /// 支持大平板三列显示，pc两列显示，平板一列显示，手机0.8列显示
            /// 使用响应式布局
            /// <para>大平板：大于1200px布局为 LG1200</para>
            /// <para>pc端：大于992px布局为 MD992</para>
            /// <para>平板：大于768px布局为 SM768</para>
            /// <para>手机端：小于768px布局为 XS</para>
            /// </summary>
            /// <param name="lg">大平板端总列数3列/pc端2列/平板1列/手机0.8列</param>
            /// <returns></returns>
            public virtual FormValidatorItem SetPcLayout(int lg = 12)
            {
                // Same clamping as SetAllLayout, but XS keeps its current value, which starts as
                // 12. For example, SetPcLayout(6) makes the three wider widths 6 and leaves XS at
                // 12.
                LG1200 = lg < 1 || lg > 12 ? 12 : lg;
                MD992 = LG1200;
                SM768 = LG1200;

                return this;
            }

            /// <summary>
            /// 设置表单布局
            /// 支持大平板三列显示，pc两列显示，平板一列显示，手机0.8列显示
            /// 使用响应式布局
            /// <para>大平板：大于1200px布局为 LG1200</para>
            /// <para>pc端：大于992px布局为 MD992</para>
            /// <para>平板：大于768px布局为 SM768</para>
            /// <para>手机端：小于768px布局为 XS</para>
            /// </summary>
            /// <param name="lg">大平板端总列数3列/pc端2列/平板1列/手机0.8列</param>
            /// <param name="xs">手机端0.8列</param>
            /// <returns></returns>
            public virtual FormValidatorItem SetPcLayout(int lg, int xs)
            {
                // lg and xs are clamped to 1 to 12 each on its own. For example, SetPcLayout(4, 0)
                // gives LG1200, MD992 and SM768 of 4 and XS of 12, because 0 is out of range.
                LG1200 = lg < 1 || lg > 12 ? 12 : lg;
                MD992 = LG1200;
                SM768 = LG1200;
                XS = xs < 1 || xs > 12 ? 12 : xs;

                return this;
            }

            /// <summary>
            /// 设置表单布局
            /// 支持大平板三列显示，pc两列显示，平板一列显示，手机0.8列显示
            /// 使用响应式布局
            /// <para>大平板：大于1200px布局为 LG1200</para>
            /// <para>pc端：大于992px布局为 MD992</para>
            /// <para>平板：大于768px布局为 SM768</para>
            /// <para>手机端：小于768px布局为 XS</para>
            /// </summary>
            /// <param name="lg">大平板端总列数3列</param>
            /// <param name="md">pc端2列</param>
            /// <param name="sm">平板1列</param>
            /// <param name="xs">手机0.8列</param>
            /// <returns></returns>
            public virtual FormValidatorItem SetLayout(int lg = 12, int md = 12, int sm = 12, int xs = 12)
            {
                // Each width is clamped to 1 to 12 on its own, so one bad argument does not affect
                // the others. For example, SetLayout(3, 15, 6, 12) gives 3, 12, 6 and 12.
                LG1200 = lg < 1 || lg > 12 ? 12 : lg;
                MD992 = md < 1 || md > 12 ? 12 : md;
                SM768 = sm < 1 || sm > 12 ? 12 : sm;
                XS = xs < 1 || xs > 12 ? 12 : xs;

                return this;
            }

            /// <summary>
            /// 构造函数初始化
            /// </summary>
            public FormValidatorItem()
            {
              
            }

            /// <summary>
            /// 构建初始化属性
            /// </summary>
            /// <param name="title"></param>
            /// <param name="name"></param>
            /// <param name="doNetControl"></param>
            /// <returns></returns>
            public virtual FormValidatorItem Creat(string title, string name, DoNetControl doNetControl)
            {
                // Only the title, name and control type are replaced. Validators, tips, parameters
                // and layout already set on this instance are kept, so reusing an item carries
                // those settings over.
                _title = title;
                _name = name;
                _doNetControl = doNetControl;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 构建初始化属性
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="title"></param>
            /// <param name="serviceFun"></param>
            /// <param name="doNetControl"></param>
            /// <returns></returns>
            public virtual FormValidatorItem Creat<T>(string title, Expression<Func<T, object>> serviceFun, DoNetControl doNetControl)
                where T : IModels
            {
                if (serviceFun == null)
                {
                    // A null expression throws before any field is touched, so the item keeps its
                    // earlier state.
                    throw new Exception("serviceFun不可为null");
                }

                _title = title;
                // The field name comes from ExpressionExtensions.GetPropertyName on the expression
                // instead of a literal string. Check uses this name to look the value up in the
                // model.
                _name = ExpressionExtensions.GetPropertyName(serviceFun);
                _doNetControl = doNetControl;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置name
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetName(string name)
            {
                // Changing the name sets isChange. The control built by ToControl takes its name
                // from this value.
                _name = name;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置标题
            /// </summary>
            /// <param name="title"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetTitle(string title)
            {
                // The title feeds the control through SetTitle and fills {TITLE} in the editor
                // image-data message in Check.
                _title = title;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置_doNetControl
            /// </summary>
            /// <param name="doNetControl"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetControlType(DoNetControl doNetControl)
            {
                // The control type decides which control Builder creates. It also decides whether
                // Check applies the "0"-as-empty rule or the editor image-data check.
                _doNetControl = doNetControl;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置
            /// </summary>
            /// <param name="Readonly"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetReadOnly(bool Readonly)
            {
                // The read-only flag is passed to the control in ToControl, so it sets isChange.
                _Readonly = Readonly;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置_Disable
            /// </summary>
            /// <param name="Disable"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetDisable(bool Disable)
            {
                // Disabling changes two things. Check skips validation and only compares the
                // posted value with defaultvalue, and ToControl passes the flag to the control.
                _Disable = Disable;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置_display
            /// </summary>
            /// <param name="display"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetDisplay(bool display)
            {
                // The display flag sets isChange, but ToControl does not read it.
                _Display = display;
                _isChange = true;
                return this;
            }

            /// <summary>
            /// 设置参数 支持二级和一级(选择框可控支持二级)
            /// <para>该方法设置参数不会影响选择框可控属性，同时会影响选择框数据源处理模式</para>
            /// </summary>
            /// <param name="chosenDisableList"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                // Switches the data source mode to ChosenDisableList and clears the dictionary
                // source. Any CheckTableList set earlier stays in place. ToControl then picks the
                // source from the mode alone.
                _ChosenDisableList = chosenDisableList;
                _DictionaryList = null;
                _FunMode = FunMode.ChosenDisableList;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置前端原始参数 Dictionary<string, string>
            /// <para>该方法设置参数不会影响选择框可控属性，同时会影响选择框数据源处理模式</para>
            /// </summary>
            /// <param name="dictionaryList"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetParam(Dictionary<string, string> dictionaryList)
            {
                // Switches to Dictionary mode and clears the chosen-disable list. A CheckTableList
                // set earlier is left as it was.
                _DictionaryList = dictionaryList;
                _ChosenDisableList = null;
                _isChange = true;
                this._FunMode = FunMode.Dictionary;
                return this;
            }
            /// <summary>
            /// IList<CheckTableList>根据json数据源
            /// <para>该方法设置参数不会影响选择框可控属性，同时会影响选择框数据源处理模式</para>
            /// </summary>
            /// <param name="checkTableList"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetParam(IList<CheckTableList> checkTableList)
            {
                // Only the table source and mode change. The dictionary and chosen-disable lists
                // keep whatever they held.
                this._CheckTableList = checkTableList;
                _FunMode = FunMode.CheckTableList;
                _isChange = true;
                return this;
            }

            /// <summary>
            /// 字符串参数
            /// <para>该方法设置参数不会影响选择框可控属性，同时会影响选择框数据源处理模式</para>
            /// </summary>
            /// <param name="param"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetParam(string param)
            {
                // The string form clears all three list sources, so after it only the string param
                // remains as a data source.
                _param = param;
                _DictionaryList = null;
                _CheckTableList = null;
                _ChosenDisableList = null;
                _FunMode = FunMode.String;
                _isChange = true;
                return this;
            }


            /// <summary>
            /// 获取
            /// </summary>
            public virtual FunMode FunMode { get { return this._FunMode; } }

            /// <summary>
            /// 设置显示时提示
            /// </summary>
            /// <param name="onshow"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetOnShow(string onshow)
            {
                // Tip texts are not read by ToControl, so this does not set isChange.
                _onshow = onshow;
                return this;
            }

            /// <summary>
            /// 设置显示时提示
            /// </summary>
            /// <param name="onshow">显示时提示</param>
            /// <param name="onfocus">输入框获取焦点时提示</param>
            /// <param name="onempty">输入框为空时提示</param>
            /// <param name="empty">接收空值 系统自动判断onempty的有无</param>
            /// <returns></returns>
            public virtual FormValidatorItem SetOnShow(string onshow, string onfocus, string onempty, bool? empty = null)
            {
                // The empty flag is left to SetOnEmpty. A null empty argument therefore infers
                // required or optional from whether onempty has text.
                _onshow = onshow;
                _onfocus = onfocus;
                SetOnEmpty(onempty, empty);
                return this;
            }
            /// <summary>
            /// 设置输入框获取焦点提示
            /// </summary>
            /// <param name="onfocus"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetOnFocus(string onfocus)
            {
                // The focus tip is the message Check reports when the control's own CheckValue
                // fails.
                _onfocus = onfocus;
                return this;
            }
            /// <summary>
            /// 设置输入框验证通过后提示
            /// </summary>
            /// <param name="oncorrect"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetOnCorrect(string oncorrect = "　")
            {
                // The default argument is the same one-character text as the field's initial
                // value. Check returns it as the success message.
                _oncorrect = oncorrect;
                return this;
            }

            /// <summary>
            /// 设置输入框为空时提示
            /// </summary>
            /// <param name="onempty">输入框为空时提示</param>
            /// <param name="empty">接收空值 系统自动判断onempty的有无</param>
            /// <returns></returns>
            public virtual FormValidatorItem SetOnEmpty(string onempty, bool? empty = null)
            {
                _onempty = onempty;
                // With no explicit choice, the item becomes required exactly when an empty-field
                // message is given. For example, SetOnEmpty("请输入名称") makes empty false, so Check
                // fails blank values with that text. SetOnEmpty("") makes the item optional.
                if (!empty.HasValue)
                {
                    if (string.IsNullOrWhiteSpace(_onempty))
                    {
                        _empty = true;
                    }
                    else
                    {
                        _empty = false;
                    }
                }
                else if (empty.Value)
                {
                    // An explicit true makes the item optional even when an empty-field message is
                    // set. The message is then never shown by Check.
                    _empty = true;
                }
                else if (empty == false)
                {
                    // An explicit false makes the item required. If onempty is blank, Check fails
                    // with a blank message.
                    _empty = false;
                }
                return this;
            }

            /// <summary>
            /// 设置是否接收null值验证（系统自动验证模式）
            /// </summary>
            /// <param name="empty"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetIsEmpty(bool empty)
            {
                // Sets the flag directly without looking at onempty, so the current empty-field
                // message is kept whatever the flag becomes.
                _empty = empty;
                return this;
            }

            /// <summary>
            /// 设置默认值
            /// <para>建议为数据库存储的原始数据</para>
            /// </summary>
            /// <param name="defaultvalue"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetDefaultValue(string defaultvalue)
            {
                // The default value becomes the control's value in ToControl. Check also compares
                // it with the posted value for disabled items.
                _defaultvalue = defaultvalue;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置提示部分的样式 
            /// </summary>
            /// <param name="tipcss"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetTipCss(string tipcss)
            {
                // Sets isChange, although ToControl does not pass tipcss to the control.
                _tipcss = tipcss;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置表单控件的样式
            /// </summary>
            /// <param name="cssClass"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetCssClass(string cssClass)
            {
                // The class is passed to the control through SetCssClass, so it sets isChange.
                _cssClass = cssClass;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置是否支持输入ajax搜索
            /// </summary>
            /// <param name="ajax"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetIsAjAx(bool ajax = false)
            {
                // Only the flag is stored, and isChange is not set.
                _ajax = ajax;
                return this;
            }
            /// <summary>
            /// 设置最大可输入长度
            /// </summary>
            /// <param name="inputValidator"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetInputValidator(InputValidator inputValidator)
            {
                // Sets isChange because ToControl reads a Size-type validator's max to set the
                // control's maximum length.
                _inputValidator = inputValidator;
                _isChange = true;
                return this;
            }
            /// <summary>
            /// 设置ajax验证器
            /// </summary>
            /// <param name="ajaxValidator"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetAjaxValidator(ajaxValidator ajaxValidator)
            {
                // Stored for Check only. The control is unaffected, so isChange is not set.
                _ajaxValidator = ajaxValidator;
                return this;
            }
            /// <summary>
            /// 比较验证器
            /// <para>同值比较验证等</para>
            /// </summary>
            /// <param name="compareValidator"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetCompareValidator(CompareValidator compareValidator)
            {
                // Stored for Check only, where it runs after the regex validator.
                _compareValidator = compareValidator;
                return this;
            }
            /// <summary>
            /// 设置自定义函数验证器
            /// </summary>
            /// <param name="functionValidator"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetFunctionValidator(FunctionValidator functionValidator)
            {
                // Replaces any function validator, including one made by FunctionValidator(string,
                // string, ...).
                _functionValidator = functionValidator;
                return this;
            }

            /// <summary>
            /// 设置自定义函数验证器
            /// </summary>
            /// <param name="Fun">自定义函数</param>
            /// <param name="onError">错误提示</param>
            /// <param name="functionExecute">执行体</param>
            /// <returns></returns>
            public virtual FormValidatorItem FunctionValidator(string Fun, string onError, FunctionValidator.FunctionExecute functionExecute)
            {
                // The item's current name is passed in when the validator is created. Call this
                // after the name has been set by Creat or SetName, or the validator holds the old
                // name.
                _functionValidator = new FunctionValidator(name, Fun, onError, functionExecute);
                return this;
            }
            /// <summary>
            /// 密码验证器
            /// </summary>
            /// <param name="passwordValidator"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetPasswordValidator(PasswordValidator passwordValidator)
            {
                // Stored for Check only, where it runs after the compare validator.
                _passwordValidator = passwordValidator;
                return this;
            }
            /// <summary>
            /// 设置正则验证器
            /// </summary>
            /// <param name="regexValidator"></param>
            /// <returns></returns>
            public virtual FormValidatorItem SetRegexValidator(RegexValidator regexValidator)
            {
                // Stored for Check only, where it runs right after the input-type validator.
                _regexValidator = regexValidator;
                return this;
            }


            /// <summary>
            /// 由FormValidatorItem转换到Control
            /// </summary>
            /// <param name="formId">表单组内控件需要加表单组前缀</param>
            /// <returns>返回值可按需进行下一步修改（一般无需要进一步修改，除非一些特殊类型，一般情况目前不建议修改）</returns>
            public virtual ControlBase ToControl(string formId = "")
            {
                if (this != null)
                {
                    // A new control is built when isChange is set, when none exists yet, or when
                    // the existing control's name does not start with formId. With an empty
                    // formId, StartsWith is true for every name, so only the first two conditions
                    // matter.
                    if (isChange || _Control == null || !_Control.Name.StartsWith(formId))
                    {
                        long max = 0;
                        // The maximum length comes from the input validator only when its type is
                        // Size. For any other type, or with no input validator, 0 is passed to
                        // SetMaxLength. A max value that cannot be read as a number also yields 0.
                        if (inputValidator != null && inputValidator.type == FormValidType.Size)
                        {
                            max = SetHelper.GetLong(inputValidator.max, 0);
                        }
                        string val = "";
                        // A null or empty default value becomes an empty string, so SetValue never
                        // receives null.
                        if (string.IsNullOrEmpty(defaultvalue))
                        {
                            val = "";
                        }
                        else
                        {
                            val = defaultvalue;
                        }

                        // The control name is formId followed by the item name. For example,
                        // formId "f1_" and name "Phone" give "f1_Phone". Title, CSS class, maximum
                        // length, read-only and disabled flags are then copied over in one chain.
                        _Control = UIContextBase.Builder(this.doNetControl, formId + this.name)
                        .SetValue(val).SetTitle(this.title).SetCssClass(cssClass).SetMaxLength(max)
                        .SetReadOnly(Readonly).SetDisable(Disable);

                        // The data source is chosen by FunMode alone, so lists left over from
                        // earlier SetParam calls are ignored unless their mode is current.
                        if (FunMode == FunMode.ChosenDisableList)
                        {
                            _Control.SetParam(ChosenDisableList);
                        }
                        else if (FunMode == FunMode.Dictionary)
                        {
                            _Control.SetParam(DictionaryList);
                        }
                        else if (FunMode == FunMode.CheckTableList)
                        {
                            _Control.SetParam(this.CheckTableList);
                        }
                        else
                        {
                            // String mode, and any mode not matched above, passes the string
                            // param.
                            _Control.SetParam(this.param);
                        }
                    }
                }

                // Returns the control built now, or the one kept from an earlier call when no
                // rebuild condition held.
                return _Control;
            }

        }




        /// <summary>
        /// 表格数据展示控件配置器
        /// </summary>
        public partial class FlexiGrid
        {
            #region 字段属性
            /// <summary>
            /// 后台响应接收处理的控制器名
            /// </summary>
            public string controller { get; set; } = "ApiManager";
            /// <summary>
            /// 表格ID
            /// </summary>
            private string _tableId = "curtomerGrid";
            /// <summary>
            /// 表格标题
            /// </summary>
            private string _title = string.Empty;
            /// <summary>
            /// 表格样式
            /// </summary>
            private string _className = "flexigrid";
            /// <summary>
            /// 数据请求method Get、post
            /// <para>一般无需修改</para>
            /// </summary>
            private string _method = "Post";
            /// <summary>
            /// 请求数据类型
            /// <para>一般无需修改</para>
            /// </summary>
            private string _dataType = "json";
            /// <summary>
            /// 请求数据网址
            /// </summary>
            private string _url = "/";
            /// <summary>
            /// 排序方式-列名
            /// </summary>
            private string _sortname = "default";

            /// <summary>
            /// 表Id
            /// <para>查询列表时做初始化 && PostData使用 </para>
            /// </summary>
            private string _idProperty = "ID";
            /// <summary>
            /// 是否是倒叙
            /// </summary>
            private bool _sortOrderDesc = true;
            /// <summary>
            /// 表格是否分页
            /// </summary>
            private bool _usepager = true;

            /// <summary>
            /// 表格列
            /// </summary>
            private List<GridColumnBase> _GridColumnList = new List<GridColumnBase>();
            /// <summary>
            /// 表格按钮
            /// </summary>
            private List<GridButton> _GridButtonList = new List<GridButton>();
            /// <summary>
            /// 表格搜索
            /// </summary>
            private List<GridSearch> _GridSearchList = new List<GridSearch>();


         
            #endregion
            /// <summary>
            /// 是不是生成表格
            /// <para>一般使用PostMultipartFormData，布置方式访问链接时需使用Post（异步方式，跳转方式则下载Excel）</para>
            /// </summary>
            private bool _isExcel = false;

            /// <summary>
            /// 表格ID
            /// </summary>
            public string tableId { get { return _tableId; } set { _tableId = value; } }
            /// <summary>
            /// 表格标题
            /// </summary>
            public string Title { get { return _title; } set { _title = value; } }
            /// <summary>
            /// 表格样式
            /// </summary>
            public string className { get { return _className; } set { _className = value; } }
            /// <summary>
            /// 数据请求method Get、post
            /// </summary>
            public string method { get { return _method; } set { _method = value; } }
            /// <summary>
            /// 请求数据类型
            /// </summary>
            public string dataType { get { return _dataType; } set { _dataType = value; } }
            /// <summary>
            /// 请求数据网址
            /// </summary>
            public string url { get { return _url; } set { _url = value; } }
            /// <summary>
            /// 排序方式-列名
            /// </summary>
            public string sortName { get { return _sortname; } set { _sortname = value; } }
            /// <summary>
            /// 表Id
            /// </summary>
            public string idProperty { get { return _idProperty; } set { _idProperty = value; } }
            /// <summary>
            /// 是否是倒叙
            /// </summary>
            public bool sortOrderDesc { get { return _sortOrderDesc; } set { _sortOrderDesc = value; } }
            /// <summary>
            /// 表格是否分页
            /// </summary>
            public bool usePager { get { return _usepager; } set { _usepager = value; } }
            /// <summary>
            /// 是不是生成表格
            /// </summary>
            public bool isExcel { get { return _isExcel; } set { _isExcel = value; } }
            /// <summary>
            /// 表格列
            /// </summary>
            public List<GridColumnBase> GridColumnList { get { return _GridColumnList; } set { _GridColumnList = value; } }
            /// <summary>
            /// 表格按钮
            /// </summary>
            public List<GridButton> GridButtonList { get { return _GridButtonList; } set { _GridButtonList = value; } }
            /// <summary>
            /// 表格搜索
            /// </summary>
            public List<GridSearch> GridSearchList { get { return _GridSearchList; } set { _GridSearchList = value; } }

            /// <summary>
            /// 语言响应
            /// </summary>
            public long Language { get; private set; } = 0;

            /// <summary>
            /// Stores only the language code. The four translate flags keep their values, all true
            /// by default.
            /// </summary>
            public virtual FlexiGrid SetLanguage(long lang)
            {
                this.Language = lang;
                return this;
            }

            /// <summary>
            /// Sets the language and all four translate flags in one call, replacing any earlier
            /// flag settings.
            /// </summary>
            public virtual FlexiGrid SetLanguage(long lang, bool isListSearchTranslate, bool isListButtonTranslate, bool isListGridTranslate, bool isAlertTranslate)
            {
                this.Language = lang;
                ListSearchTranslate = isListSearchTranslate;
                ListButtonTranslate = isListButtonTranslate;
                ListGridTranslate = isListGridTranslate;
                AlertTranslate = isAlertTranslate;
                return this;
            }

            /// <summary>
            /// 设置输入翻译
            /// </summary>
            /// <param name="isTranslate"></param>
            /// <returns></returns>
            public virtual FlexiGrid SetListSearchTranslate(bool isTranslate)
            {
                // Only the search-input flag changes. Its setter is private, so these chainable
                // methods are the only way to change it from outside.
                ListSearchTranslate = isTranslate;
                return this;
            }
            /// <summary>
            /// 设置按钮翻译
            /// </summary>
            /// <param name="isTranslate"></param>
            /// <returns></returns>
            public virtual FlexiGrid SetListButtonTranslate(bool isTranslate)
            {
                // Changes the button-text flag only.
                ListButtonTranslate = isTranslate;
                return this;
            }
            /// <summary>
            /// 设置栅格翻译
            /// </summary>
            /// <param name="isTranslate"></param>
            /// <returns></returns>
            public virtual FlexiGrid SetListGridTranslate(bool isTranslate)
            {
                // Changes the grid-text flag only.
                ListGridTranslate = isTranslate;
                return this;
            }
            /// <summary>
            /// 设置确认框翻译
            /// </summary>
            /// <param name="isTranslate"></param>
            /// <returns></returns>
            public virtual FlexiGrid SetAlertTranslate(bool isTranslate)
            {
                // Changes the alert-text flag only.
                AlertTranslate = isTranslate;
                return this;
            }

            /// <summary>
            /// 检索列表输入框翻译
            /// </summary>
            public bool ListSearchTranslate { get; private set; } = true;
            /// <summary>
            /// 检索列表按钮文字翻译
            /// </summary>
            public bool ListButtonTranslate { get; private set; } = true;
            /// <summary>
            /// 检索列表栅格文字翻译 
            /// 观察检索字段列表是否存在已经专用查询后台转换后的栅格，否则是杯具（检索字段是Int%Int 数据库字段是VARCHAR）
            /// </summary>
            public bool ListGridTranslate { get; private set; } = true;

            /// <summary>
            /// 弹框文字翻译
            /// </summary>
            public bool AlertTranslate { get; private set; } = true;
            #region 构造函数
            /// <summary>
            /// 构造函数初始化
            /// <para>初始化时指定网址</para>
            /// </summary>
            /// <param name="url">网址</param>
            public FlexiGrid(string url)
            {
                // The url is the only argument. The controller stays "ApiManager", and the table
                // id, class, method, data type, sort column, id property, descending order and
                // paging keep their field defaults.
                _url = url;
            }
            /// <summary>
            /// 设置url网址
            /// </summary>
            /// <param name="url"></param>
            /// <returns></returns>
            public FlexiGrid SetUrl(string url)
            {
                // Replaces only the url. The controller already set stays.
                _url = url;
                return this;
            }

            /// <summary>
            /// 构造函数初始化
            /// <para>初始化时指定网址</para>
            /// </summary>
            /// <param name="controller">后台响应接收处理的控制器名</param>
            /// <param name="url">网址</param>
            public FlexiGrid(string controller, string url)
            {
                // Both the controller and the url are replaced. Everything else keeps the same
                // defaults as the single-argument constructor.
                this.controller = controller;
                _url = url;
            }
            /// <summary>
            /// 设置后台响应接收处理的控制器名
            /// </summary>
            /// <param name="controller"></param>
            /// <param name="url"></param>
            /// <returns></returns>
            public FlexiGrid SetUrl(string controller, string url)
            {
                // Replaces the controller and the url together and returns the grid for chaining.
                this.controller = controller;
                _url = url;
                return this;
            }
            #endregion


            /// <summary>
            /// 设置表格名
            /// </summary>
            /// <param name="title"></param>
            /// <returns></returns>
            public FlexiGrid SetTitle(string title)
            {
                // The title is stored as given, and null is not replaced.
                _title = title;
                return this;
            }
            /// <summary>
            ///设置表格是否分页
            //默认开启
            /// </summary>
            /// <param name="usePager"></param>
            /// <returns></returns>
            public FlexiGrid SetUsePager(bool usePager = true)
            {
                // Called with no argument, this turns paging on.
                _usepager = usePager;
                return this;
            }

            /// <summary>
            /// 设置排序方式-列名
            /// </summary>
            /// <param name="sortName">默认ID</param>
            /// <param name="sortOrderDesc">是否倒叙 默认</param>
            /// <returns></returns>
            public FlexiGrid SetOrder(string sortName = "ID", bool sortOrderDesc = true)
            {
                // The default arguments, "ID" and descending, differ from the field's starting
                // column "default". Calling SetOrder() with no arguments therefore changes the
                // sort column.
                _sortname = sortName;
                _sortOrderDesc = sortOrderDesc;
                return this;
            }
            /// <summary>
            /// 设置表Id
            /// <para>查询列表时做初始化 && PostData使用 不可为空 否则检索功能将不可用</para>
            /// </summary>
            /// <param name="idProperty"></param>
            /// <returns></returns>
            public FlexiGrid SetIdProperty(string idProperty = "ID")
            {
                // The id column name is stored as given. The default argument matches the field's
                // starting value "ID".
                _idProperty = idProperty;
                return this;
            }
            /// <summary>
            /// 设置表格样式
            /// </summary>
            /// <param name="className">默认flexFlexiGrid</param>
            /// <returns></returns>
            public FlexiGrid SetClassName(string className = "flexFlexiGrid")
            {
                // The default argument "flexFlexiGrid" differs from the field's starting value
                // "flexigrid", so SetClassName() with no argument changes the class.
                _className = className;
                return this;
            }
            /// <summary>
            /// 设置数据请求method Get、post
            /// <para>一般无需修改</para>
            /// </summary>
            /// <param name="method">默认Post</param>
            /// <returns></returns>
            public FlexiGrid SetMethod(string method = "Post")
            {
                // The method text is stored as given, with no check of its case or value.
                _method = method;
                return this;
            }
            /// <summary>
            /// 设置请求数据类型
            /// <para>一般无需修改</para>
            /// </summary>
            /// <param name="dataType">默认json</param>
            /// <returns></returns>
            public FlexiGrid SetDataType(string dataType = "json")
            {
                // The data type text is stored as given.
                _dataType = dataType;
                return this;
            }
            /// <summary>
            /// 表格ID
            /// 1、不包含空格及特殊字符
            /// 2、尽量只存在字母下划线和数字
            /// </summary>
            /// <param name="tableId">默认 curtomerGrid</param>
            /// <returns></returns>
            public FlexiGrid SetTableId(string tableId = "curtomerGrid")
            {
                // The id is stored unchanged. GetFunTableId derives the id that the selector
                // helpers use from it.
                _tableId = tableId;
                return this;
            }

            /// <summary>
            /// 设置表格列
            /// </summary>
            /// <param name="GridColList"></param>
            /// <returns></returns>
            public FlexiGrid SetGridColumn(List<GridColumnBase> GridColList)
            {
                // The caller's list object becomes the column list itself, and null is accepted.
                // Later Add* calls replace a null list with a new empty one before adding.
                _GridColumnList = GridColList;
                return this;
            }
            /// <summary>
            /// 增加表格列
            /// </summary>
            /// <param name="GridColList"></param>
            /// <returns></returns>
            public FlexiGrid AddGridColumn(List<GridColumnBase> GridColList)
            {
                // A null column list is replaced with a new one, so adding works even after
                // SetGridColumn(null).
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                if (GridColList != null)
                {

                    // Columns are appended in the order given, after the existing ones. No
                    // duplicate check is made.
                    _GridColumnList.AddRange(GridColList);
                }
                return this;
            }

            /// <summary>
            /// 增加表格列
            /// </summary>
            /// <param name="GridCol"></param>
            /// <returns></returns>
            public FlexiGrid AddGridColumn(GridColumnBase GridCol)
            {
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                // The single column goes through the Lanravia_AddNotNull extension rather than a
                // plain Add.
                _GridColumnList.Lanravia_AddNotNull(GridCol);
                return this;
            }
            /// <summary>
            /// 设置表格按钮列
            /// </summary>
            /// <param name="GridColList"></param>
            /// <returns></returns>
            public FlexiGrid SetGridColumnButton(List<GridColumnButton> GridColList)
            {
                // Always starts a new list, so every existing column, including non-button
                // columns, is dropped. A null argument leaves the grid with no columns.
                GridColumnList = new List<GridColumnBase>();
                if (GridColList != null)
                {
                    _GridColumnList.AddRange(GridColList);
                }
                return this;
            }

            /// <summary>
            /// 增加表格按钮列
            /// </summary>
            /// <param name="GridColList"></param>
            /// <returns></returns>
            public FlexiGrid AddGridColumnButton(List<GridColumnButton> GridColList)
            {
                // Unlike SetGridColumnButton, this keeps existing columns and appends the buttons
                // after them.
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                if (GridColList != null)
                {
                    // Button columns are stored in the shared column list, so their order among
                    // the other column kinds is the order of the calls.
                    _GridColumnList.AddRange(GridColList);
                }
                return this;
            }

            /// <summary>
            /// 增加表格按钮列
            /// </summary>
            /// <param name="GridCol"></param>
            /// <returns></returns>
            public FlexiGrid AddGridColumnButton(GridColumnButton GridCol)
            {
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                // The single button column goes through the same Lanravia_AddNotNull extension as
                // the other single-column adds.
                _GridColumnList.Lanravia_AddNotNull(GridCol);
                return this;
            }

            /// <summary>
            /// 增加表格开关列
            /// </summary>
            /// <param name="GridColList"></param>
            /// <returns></returns>
            public FlexiGrid AddGridColumnSwitch(List<GridColumnSwitch> GridColList)
            {
                // Switch columns share the column list too, and a null list is recreated first.
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                if (GridColList != null)
                {
                    // Appended in the order given, after any existing columns.
                    _GridColumnList.AddRange(GridColList);
                }
                return this;
            }

            /// <summary>
            /// 增加表格开关列
            /// </summary>
            /// <param name="GridCol"></param>
            /// <returns></returns>
            public FlexiGrid AddGridColumnSwitch(GridColumnSwitch GridCol)
            {
                if (this.GridColumnList == null)
                {
                    this.GridColumnList = new List<GridColumnBase>();
                }
                // The single switch column is added through Lanravia_AddNotNull.
                _GridColumnList.Lanravia_AddNotNull(GridCol);
                return this;
            }

            /// <summary>
            /// 设置表格按钮
            /// </summary>
            /// <param name="GridButtonList"></param>
            /// <returns></returns>
            public FlexiGrid SetGridButton(List<GridButton> GridButtonList)
            {
                // The caller's list becomes the button list itself, replacing the default empty
                // one.
                _GridButtonList = GridButtonList;
                return this;
            }
            /// <summary>
            /// 增加表格按钮
            /// </summary>
            /// <param name="GridButtonList"></param>
            /// <returns></returns>
            public FlexiGrid AddGridButton(List<GridButton> GridButtonList)
            {
                // The given buttons are appended to the current list in their given order.
                _GridButtonList.AddRange(GridButtonList);
                return this;
            }
            /// <summary>
            /// 增加表格按钮
            /// </summary>
            /// <param name="GridButton"></param>
            /// <returns></returns>
            public FlexiGrid AddGridButton(GridButton GridButton)
            {
                // The single button goes through Lanravia_AddNotNull.
                _GridButtonList.Lanravia_AddNotNull(GridButton);
                return this;
            }

            /// <summary>
            /// 设置表格搜索
            /// </summary>
            /// <param name="flexFlexiGridSearchList"></param>
            /// <returns></returns>
            public FlexiGrid SetGridSearch(List<GridSearch> flexFlexiGridSearchList)
            {
                // The caller's list becomes the search list itself, replacing the current one.
                _GridSearchList = flexFlexiGridSearchList;
                return this;
            }

            /// <summary>
            /// 增加表格搜索
            /// </summary>
            /// <param name="flexFlexiGridSearchList"></param>
            /// <returns></returns>
            public FlexiGrid AddGridSearch(List<GridSearch> flexFlexiGridSearchList)
            {
                // A null search list is ignored, and the existing searches stay unchanged.
                if (flexFlexiGridSearchList != null)
                {
                    _GridSearchList.AddRange(flexFlexiGridSearchList);
                }
                return this;
            }

            /// <summary>
            /// 增加表格搜索
            /// </summary>
            /// <param name="flexFlexiGridSearch"></param>
            /// <returns></returns>
            public FlexiGrid AddGridSearch(GridSearch flexFlexiGridSearch)
            {
                // The single search entry goes through Lanravia_AddNotNull.
                _GridSearchList.Lanravia_AddNotNull(flexFlexiGridSearch);
                return this;
            }
            /// <summary>
            /// 是不是生成表格
            /// <para>一般使用PostMultipartFormData，布置方式访问链接时需使用Post（异步方式，跳转方式则下载Excel）</para>
            /// </summary>
            /// <param name="isExcel"></param>
            /// <returns></returns>
            public FlexiGrid SetIsExcel(bool isExcel = false)
            {
                // Called with no argument, this sets the Excel flag to false.
                _isExcel = isExcel;
                return this;
            }

            /// <summary>
            /// 正则格式化表格Id 去掉不适合做函数名的
            /// </summary>
            /// <returns></returns>
            public virtual string GetFunTableId()
            {
                // The pattern matches every character outside a to z (case-insensitive) and 0 to
                // 9, and each match is replaced with an underscore. For example, under this
                // pattern "order-list 2" becomes "order_list_2", while the default "curtomerGrid"
                // is unchanged.
                return RegexHelper.Replace(tableId, "[^a-z0-9]", "_", RegexOptions.IgnoreCase);
            }
            /// <summary>
            /// 返回一个格式化 的jquery选择器用tableId
            /// </summary>
            /// <returns></returns>
            public virtual string GetJqueryTableId()
            {
                // Adds "#" to the derived id for a jQuery id selector. It matches the element only
                // if the table's element id equals the derived id, which can differ from tableId.
                return "#" + GetFunTableId();
            }
            /// <summary>
            /// 返回一个格式化 的jquery选择元素
            /// </summary>
            /// <returns></returns>
            public virtual string GetJqueryElement()
            {
                // Produces JavaScript source text, not an element. The quotes are escaped, so the
                // output reads $("#id") with the derived id.
                return "$(\"#" + GetFunTableId() + "\")";
            }
        }
        /// <summary>
        /// 泛型化处理
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public partial class FlexiGrid<T> : Lanravia.UIContextBase.FlexiGrid where T : class
        {
            /// <summary>
            /// 返回标栏的orderExpred
            /// max 100
            /// </summary>
            public Dictionary<string, Expression<Func<T, object>>> GridColumnOrderList { get; set; } = new Dictionary<string, Expression<Func<T, object>>>();

            #region 构造函数 
            /// <summary>
            /// 构造函数初始化
            /// <para>初始化时指定网址</para>
            /// </summary>
            /// <param name="url">网址</param>
            public FlexiGrid(string url) : base(url)
            {

            }
            /// <summary>
            /// 构造函数初始化
            /// <para>初始化时指定网址</para>
            /// </summary>
            /// <param name="controller">后台响应接收处理的控制器名</param>
            /// <param name="url">网址</param>
            public FlexiGrid(string controller, string url) : base(controller, url)
            {

            }
            #endregion
            /// <summary>
            /// 增加字段
            /// <para>用于异步排序列表 后端支持</para>
            /// </summary>
            /// <param name="name"></param>
            /// <param name="orderBy"></param>
            /// <returns></returns>
            public FlexiGrid<T> AddGridColumnOrder(string name, Expression<Func<T, object>> orderBy)
            {
                // A null map, for example after the property was set to null, is replaced with a
                // new empty one before adding.
                if (this.GridColumnOrderList == null)
                {
                    this.GridColumnOrderList = new Dictionary<string, Expression<Func<T, object>>>();
                }
                // Blank or whitespace names are skipped. Assignment through the indexer replaces
                // any earlier entry, so the same name registered twice keeps the last expression,
                // and a null expression is stored as well.
                if (!string.IsNullOrWhiteSpace(name))
                {
                    GridColumnOrderList[name] = orderBy;
                }
                return this;
            }
            /// <summary>
            /// 增加表格列
            /// </summary>
            /// <param name="displayName">列于数据库无关的标识名称 文本展示内容</param>
            /// <param name="Name">Name即列于数据库相同的列名,通过反射获得属性值，用于列表排序</param>
            /// <param name="serviceFun">行数据判断回调 service</param>
            /// <param name="sorTable">是否需要排序</param>
            /// <param name="Align">对齐方式</param>
            /// <param name="Width">列宽</param>
            /// <param name="Hide">是否隐藏</param>
            /// <param name="isPK">是否为主键</param> 
            /// <param name="Process">服务端处理函数</param>
            /// <param name="orderBy">排序处理程序</param>
            public FlexiGrid<T> AddGridColumn(string displayName, string Name,
                GridServiceFun.ServiceExeFun<T> serviceFun,
                bool sorTable = false,
                string Align = "left",
                int Width = 50,
                bool Hide = false,
                bool isPK = false,
                string Process = "", Expression<Func<T, object>> orderBy = null)
            {
                // The sort entry is registered before the column is added. It is stored under Name
                // even when orderBy is null, as long as Name is not blank.
                AddGridColumnOrder(Name, orderBy);
                if (GridColumnList == null)
                {
                    GridColumnList = new List<GridColumnBase>();
                }
                // The row callback is wrapped in a GridServiceFun. The column is then appended
                // after the existing ones, together with its sort, alignment, width, visibility,
                // key and process settings.
                GridColumnList.Lanravia_AddNotNull(new GridColumn(displayName, Name, new GridServiceFun(serviceFun), sorTable, Align, Width, Hide, isPK, Process));
                return this;
            }
            /// <summary>
            /// 增加表格列
            /// </summary>
            /// <param name="displayName">列于数据库无关的标识名称 文本展示内容</param>
            /// <param name="Name">Name即列于数据库相同的列名,通过反射获得属性值，用于列表排序</param>
            /// <param name="serviceFun">行数据判断回调 service</param>
            /// <param name="sorTable">是否需要排序</param>
            /// <param name="Hide">是否隐藏</param>
            /// <param name="isPK">是否为主键</param>
            /// <param name="orderBy"></param>
            /// <returns></returns>
            public FlexiGrid<T> AddGridColumn(string displayName, string Name,
                GridServiceFun.ServiceExeFun<T> serviceFun,
                bool sorTable,
                bool Hide,
              bool isPK, Expression<Func<T, object>> orderBy = null)
            {
                // Same steps as the longer overload: the sort entry is registered first, under
                // Name.
                AddGridColumnOrder(Name, orderBy);
                if (GridColumnList == null)
                {
                    GridColumnList = new List<GridColumnBase>();
                }
                // This overload passes only the sort, hide and key flags to GridColumn, without
                // alignment, width or process.
                GridColumnList.Lanravia_AddNotNull(new GridColumn(displayName, Name, new GridServiceFun(serviceFun), sorTable, Hide, isPK));
                return this;
            }

        }
    }


}
