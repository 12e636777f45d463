using System;
using System.Collections.Generic;
using System.Linq;
using Lanravia;

namespace Lanravia
{
    /// <summary>
    /// UI视图的帮助类 ◎封装了最简单的方法，方便在控制器控制程序的调用
    /// </summary>
    public static class SystemUIHelper
    {
        #region 展示界面的上下文UIContext

        /// <summary>
        /// 当前UIContext
        /// </summary>
        private static UIContextBase CurrentUIContext = null;

        /// <summary>
        /// 锁对象
        /// </summary>
        private static object lockObj = new object();

        /// <summary>
        /// 类静态构造函数
        /// </summary>
        static SystemUIHelper()
        {
            //使用默认的基础UI
            SetCurrentUI(new Lanravia.LayUIContext());
        }

        /// <summary>
        /// 设置当前UI
        /// </summary>
        /// <param name="currentUIContext">当前UI</param>
        /// <returns>成功则返回true,失败则返回false</returns>
        public static bool SetCurrentUI(UIContextBase currentUIContext)
        {
            // The lock serializes writers only. The field is static, so the new context applies to
            // every later request in the application domain, not just the caller's.
            lock (lockObj)
            {
                // A null argument is accepted and stored as is.
                CurrentUIContext = currentUIContext;
            }
            // This overload has no failure path and always returns true. The bool only keeps it in
            // line with the string overload.
            return true;
        }

        /// <summary>
        /// 取得UIContext对象
        /// </summary>
        /// <returns>当前UIContext对象</returns>
        public static UIContextBase GetUIContextBase()
        {
            // This returns the shared instance itself, not a copy, so changes made through it are
            // seen by every caller. It may be null if null was set earlier.
            return CurrentUIContext;
        }

        /// <summary>
        /// 获取当前UI类库命名空间.类名
        /// </summary>
        /// <returns>当前UI类库命名空间.类名</returns>
        public static string GetCurrentUI()
        {
            // Only this member falls back to the default context when the field is null. Every
            // other member calls through CurrentUIContext directly.
            if (CurrentUIContext == null)
            {
                SetCurrentUI(new Lanravia.LayUIContext());
            }
            // This returns the namespace-qualified type name, the same form SetCurrentUI(string)
            // accepts. A value read here can therefore be passed back to restore the theme.
            return CurrentUIContext.GetType().FullName;
        }

        /// <summary>
        /// 切换UIContext,成功返回true,失败返回false
        /// 例:SetCurrentUI("Lanravia.FastAdminUIContext");
        /// </summary>
        /// <param name="uiType">命名空间.类名</param>
        /// <returns>成功则返回true,失败则返回false</returns>
        public static bool SetCurrentUI(string uiType)
        {
            // The name must be a key of UI.GetUIList() and is compared exactly as given, for
            // example "Lanravia.FastAdminUIContext". Any other name returns false and leaves the
            // current context unchanged.
            if (UI.GetUIList().ContainsKey(uiType) == true)
            {
                try
                {
                    // CreateInstance only searches the assembly that holds this class and needs a
                    // public parameterless constructor. If the type is not found there,
                    // CreateInstance returns null. That null is stored as the current context and
                    // this method still returns true. After that, GetCurrentUI is the only member
                    // that puts the default back.
                    SetCurrentUI((UIContextBase)System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(uiType));
                    return true;
                }
                catch
                {
                    // Any exception from construction, or from a type that is not a UIContextBase,
                    // returns false. The previous context stays in place.
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取UI文件存放的文件夹名称
        /// </summary>
        /// <returns>UI文件存放的文件夹名称</returns>
        public static string GetUIFolder()
        {
            // This reads the folder of whatever context is current at call time. After a theme
            // switch, later calls return the new theme's folder.
            return CurrentUIContext.GetUIFolder();
        }

        /// <summary>
        /// 获取当前UIContext需要的脚本文件路径 即View目录下的js文件
        /// </summary>
        /// <param name="hasJquery">是否包含jquery.min.js文件</param>
        /// <returns></returns>
        public static MyDictionary<string, Lanravia.Enum.ScriptType> GetRequiredScriptList(bool hasJquery = true)
        {
            // The script list comes from the current context. jquery.min.js is included unless
            // hasJquery is false, for pages that already load it.
            return CurrentUIContext.GetRequiredScriptList(hasJquery);
        }
        #endregion

        /// <summary>
        /// 将普通控件类转换为指定UI代码
        /// </summary>
        /// <param name="c">普通控件类</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this ControlBase c)
        {
            // Overloads are bound by the argument's compile-time type. A control held in a
            // variable typed as Controls.ControlBase binds here, even if its runtime type has its
            // own overload in this class.
            return CurrentUIContext.ToHtml(c);
        }

        /// <summary>
        /// 检索表将普通控件类转换为指定UI代码
        /// </summary>
        /// <param name="c">普通控件类</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.FlexiGrid c)
        {
            // This binds only when the argument's compile-time type is FlexiGrid. The result pairs
            // the required scripts with the markup.
            return CurrentUIContext.ToHtml(c);
        }
        /// <summary>
        /// 将查询数据库数据集和查询条件相关对象转换成字符串类型JSON数据
        /// </summary>
        /// <typeparam name="T">EF创建的对象类型</typeparam>
        /// <param name="c"></param>
        /// <param name="pageCurrent">查询的页数</param>
        /// <param name="count">查询总记录数</param>
        /// <param name="list">EF数据项集合</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static GridResult ToResultJson<T>(this UIContextBase.FlexiGrid c, long pageCurrent, long count, IList<T> list) where T : class,new()
        {
            // This overload passes the list through unchanged. The IEnumerable overload below
            // converts to a list first, so both reach the same context method.
            return CurrentUIContext.ToResultJson<T>(c, pageCurrent, count, list);
        }
        /// <summary>
        /// 将查询数据库数据集和查询条件相关对象转换成字符串类型JSON数据
        /// </summary>
        /// <typeparam name="T">EF创建的对象类型</typeparam>
        /// <param name="c"></param>
        /// <param name="pageCurrent">查询的页数</param>
        /// <param name="count">查询总记录数</param>
        /// <param name="list">EF数据项集合</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static GridResult ToResultJson<T>(this UIContextBase.FlexiGrid c, long pageCurrent, long count, IEnumerable<T> list) where T : class,new()
        {
            // ToList() runs a deferred query once, here, before paging. A list that is already
            // materialized is copied, and a null input stays null.
            return CurrentUIContext.ToResultJson<T>(c, pageCurrent, count, list?.ToList());
        }

        /// <summary>
        /// 将表单验证对象转换为UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.FormValidator c)
        {
            // The short form fixes AlertTip plus the long form's own defaults: submitOnce false,
            // errorFocus true, forceValid false, inIframe true. Changing defaults in one place
            // without the other makes the two calls render differently.
            var mode = Lanravia.Enum.FormTipMode.AlertTip;

            // Unlike the other short forms, this one routes through the wrapper overload rather
            // than the context directly. The result is the same. ajaxForm is the four-letter text
            // "null", matching the parameter default, not a null reference.
            return ToHtml(c, mode, false, true, false, true, "null", null, null, null);
        }

        /// <summary>
        /// 将表单验证对象转换为UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="mode">显示提示信息模式</param>
        /// <param name="submitOnce">提交表单时，按钮置灰</param>
        /// <param name="errorFocus">验证不通过的表单元素获取焦点</param>
        /// <param name="forceValid">强制表单验证</param>
        /// <param name="inIframe">在iframe框架内</param>
        /// <param name="ajaxForm">你定义的表单Ajax方法的名字</param>
        /// <param name="ajaxPrompt">你自己的提示方法或是显示对象，如果定义此处必须定义下面的onError,onSuccess参数。</param>
        /// <param name="onSuccess">设置提交表单时候Ajax方法中的请求成功的函数</param>
        /// <param name="onError">设置提交表单时候Ajax方法中的请求失败的函数</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.FormValidator c, Lanravia.Enum.FormTipMode mode, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            // All arguments, defaults included, are forwarded in the same order the context
            // expects.
            return CurrentUIContext.ToHtml(c, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// 将表单验证对象转换为修改数据UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="model">修改的数据相关的对数据库的操作EF对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToSetHtml(this UIContextBase.FormValidator c, IModels model)
        {
            // The same default set as the short ToHtml form, here applied to editing the given
            // model.
            Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.AlertTip;

            // The argument order after model must follow the context's ToSetHtml signature: mode,
            // submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess,
            // onError.
            return CurrentUIContext.ToSetHtml(c, model, mode, false, true, false, true, "null", null, null, null);
        }

        /// <summary>
        /// 将表单验证对象转换为修改数据UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="model">修改的数据相关的对数据库的操作EF对象</param>
        /// <param name="mode">显示提示信息模式</param>
        /// <param name="submitOnce">提交表单时，按钮置灰</param>
        /// <param name="errorFocus">验证不通过的表单元素获取焦点</param>
        /// <param name="forceValid">强制表单验证</param>
        /// <param name="inIframe">在iframe框架内</param>
        /// <param name="ajaxForm">你定义的表单Ajax方法的名字</param>
        /// <param name="ajaxPrompt">你自己的提示方法或是显示对象，如果定义此处必须定义下面的onError,onSuccess参数。</param>
        /// <param name="onSuccess">设置提交表单时候Ajax方法中的请求成功的函数</param>
        /// <param name="onError">设置提交表单时候Ajax方法中的请求失败的函数</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToSetHtml(this UIContextBase.FormValidator c, IModels model, Lanravia.Enum.FormTipMode mode, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return CurrentUIContext.ToSetHtml(c, model, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// 将表单验证对象转换为查看单条数据UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="model">查看的数据相关的对数据库的查询操作EF对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToViewHtml(this UIContextBase.FormValidator c, IModels model)
        {
            // The same default set as the short ToHtml form, here applied to viewing a single
            // record.
            Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.AlertTip;

            return CurrentUIContext.ToViewHtml(c, model, mode, false, true, false, true, "null", null, null, null);
        }

        /// <summary>
        /// 将表单验证对象转换为查看单条数据UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="model">查看的数据相关的对数据库的查询操作EF对象</param>
        /// <param name="mode">显示提示信息模式</param>
        /// <param name="submitOnce">提交表单时，按钮置灰</param>
        /// <param name="errorFocus">验证不通过的表单元素获取焦点</param>
        /// <param name="forceValid">强制表单验证</param>
        /// <param name="inIframe">在iframe框架内</param>
        /// <param name="ajaxForm">你定义的表单Ajax方法的名字</param>
        /// <param name="ajaxPrompt">你自己的提示方法或是显示对象，如果定义此处必须定义下面的onError,onSuccess参数。</param>
        /// <param name="onSuccess">设置提交表单时候Ajax方法中的请求成功的函数</param>
        /// <param name="onError">设置提交表单时候Ajax方法中的请求失败的函数</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToViewHtml(this UIContextBase.FormValidator c, IModels model, Lanravia.Enum.FormTipMode mode, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return CurrentUIContext.ToViewHtml(c, model, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// 将表单验证对象转换为UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="loopli">循环代码</param>
        /// <param name="startCode">前置代码</param>
        /// <param name="endCode">后置代码</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.FormValidator c, System.Linq.Expressions.Expression<Func<Lanravia.FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode)
        {
            // The loopli expression, startCode and endCode are passed through untouched. Only the
            // tip mode and flags are defaulted here.
            Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.AlertTip;

            return CurrentUIContext.ToHtml(c, loopli, startCode, endCode, mode, false, true, false, true, "null", null, null, null);
        }

        /// <summary>
        /// 将表单验证对象转换为UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="loopli">循环代码</param>
        /// <param name="startCode">前置代码</param>
        /// <param name="endCode">后置代码</param>
        /// <param name="mode">显示提示信息模式</param>
        /// <param name="submitOnce">提交表单时，按钮置灰</param>
        /// <param name="errorFocus">验证不通过的表单元素获取焦点</param>
        /// <param name="forceValid">强制表单验证</param>
        /// <param name="inIframe">在iframe框架内</param>
        /// <param name="ajaxForm">你定义的表单Ajax方法的名字</param>
        /// <param name="ajaxPrompt">你自己的提示方法或是显示对象，如果定义此处必须定义下面的onError,onSuccess参数。</param>
        /// <param name="onSuccess">设置提交表单时候Ajax方法中的请求成功的函数</param>
        /// <param name="onError">设置提交表单时候Ajax方法中的请求失败的函数</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.FormValidator c, System.Linq.Expressions.Expression<Func<Lanravia.FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, Lanravia.Enum.FormTipMode mode, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return CurrentUIContext.ToHtml(c, loopli, startCode, endCode, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// 将表单验证对象转换为修改数据UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="model">修改的数据相关的对数据库的操作EF对象</param>
        /// <param name="loopli">循环代码</param>
        /// <param name="startCode">前置代码</param>
        /// <param name="endCode">后置代码</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToSetHtml(this UIContextBase.FormValidator c, IModels model, System.Linq.Expressions.Expression<Func<Lanravia.FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode)
        {
            // This matches the long ToSetHtml form's defaults, with the caller's loop template and
            // surrounding code.
            Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.AlertTip;

            return CurrentUIContext.ToSetHtml(c, model, loopli, startCode, endCode, mode, false, true, false, true, "null", null, null, null);
        }

        /// <summary>
        /// 将表单验证对象转换为修改数据UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="model">修改的数据相关的对数据库的操作EF对象</param>
        /// <param name="loopli">循环代码</param>
        /// <param name="startCode">前置代码</param>
        /// <param name="endCode">后置代码</param>
        /// <param name="mode">显示提示信息模式</param>
        /// <param name="submitOnce">提交表单时，按钮置灰</param>
        /// <param name="errorFocus">验证不通过的表单元素获取焦点</param>
        /// <param name="forceValid">强制表单验证</param>
        /// <param name="inIframe">在iframe框架内</param>
        /// <param name="ajaxForm">你定义的表单Ajax方法的名字</param>
        /// <param name="ajaxPrompt">你自己的提示方法或是显示对象，如果定义此处必须定义下面的onError,onSuccess参数。</param>
        /// <param name="onSuccess">设置提交表单时候Ajax方法中的请求成功的函数</param>
        /// <param name="onError">设置提交表单时候Ajax方法中的请求失败的函数</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToSetHtml(this UIContextBase.FormValidator c, IModels model, System.Linq.Expressions.Expression<Func<Lanravia.FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, Lanravia.Enum.FormTipMode mode, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return CurrentUIContext.ToSetHtml(c, model, loopli, startCode, endCode, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// 将表单验证对象转换为查看单条数据UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="model">查看的数据相关的对数据库的查询操作EF对象</param>
        /// <param name="loopli">循环代码</param>
        /// <param name="startCode">前置代码</param>
        /// <param name="endCode">后置代码</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToViewHtml(this UIContextBase.FormValidator c, IModels model, System.Linq.Expressions.Expression<Func<Lanravia.FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode)
        {
            // This matches the long ToViewHtml form's defaults, with the caller's loop template
            // and surrounding code.
            Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.AlertTip;

            return CurrentUIContext.ToViewHtml(c, model, loopli, startCode, endCode, mode, false, true, false, true, "null", null, null, null);
        }

        /// <summary>
        /// 将表单验证对象转换为查看单条数据UI代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="model">查看的数据相关的对数据库的查询操作EF对象</param>
        /// <param name="loopli">循环代码</param>
        /// <param name="startCode">前置代码</param>
        /// <param name="endCode">后置代码</param>
        /// <param name="mode">显示提示信息模式</param>
        /// <param name="submitOnce">提交表单时，按钮置灰</param>
        /// <param name="errorFocus">验证不通过的表单元素获取焦点</param>
        /// <param name="forceValid">强制表单验证</param>
        /// <param name="inIframe">在iframe框架内</param>
        /// <param name="ajaxForm">你定义的表单Ajax方法的名字</param>
        /// <param name="ajaxPrompt">你自己的提示方法或是显示对象，如果定义此处必须定义下面的onError,onSuccess参数。</param>
        /// <param name="onSuccess">设置提交表单时候Ajax方法中的请求成功的函数</param>
        /// <param name="onError">设置提交表单时候Ajax方法中的请求失败的函数</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToViewHtml(this UIContextBase.FormValidator c, IModels model, System.Linq.Expressions.Expression<Func<Lanravia.FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, Lanravia.Enum.FormTipMode mode, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return CurrentUIContext.ToViewHtml(c, model, loopli, startCode, endCode, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// 取得表单验证js代码
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="mode">显示提示信息模式</param>
        /// <param name="submitOnce">提交表单时，按钮置灰</param>
        /// <param name="errorFocus">验证不通过的表单元素获取焦点</param>
        /// <param name="forceValid">强制表单验证_表单验证插件内部方法_</param>
        /// <param name="inIframe">在iframe框架内</param>
        /// <param name="ajaxForm">你定义的表单Ajax方法的名字</param>
        /// <param name="ajaxPrompt">你自己的提示方法或是显示对象，如果定义此处必须定义下面的onError,onSuccess参数。</param>
        /// <param name="onSuccess">设置提交表单时候Ajax方法中的请求成功的函数</param>
        /// <param name="onError">设置提交表单时候Ajax方法中的请求失败的函数</param>
        /// <param name="oneByOneVerify">自定义按钮时使用ajax的方式一个一个验证元素是否有效</param>
        /// <returns></returns>
        public static string GetFormValidatorJavaScript(UIContextBase.FormValidator c, Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null, bool oneByOneVerify = false)
        {
            // The final null means no record is bound to the script. The overload below passes its
            // model in that slot instead.
            return CurrentUIContext.GetFormValidatorJavaScript(c, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError, oneByOneVerify, null);
        }

        /// <summary>
        /// 取得表单验证js代码修改数据库内相应数据
        /// </summary>
        /// <param name="c">AJAX表单验证对象FormValidator类</param>
        /// <param name="model">修改的数据相关的对数据库的操作EF对象</param>
        /// <param name="mode">显示提示信息模式</param>
        /// <param name="submitOnce">提交表单时，按钮置灰</param>
        /// <param name="errorFocus">验证不通过的表单元素获取焦点</param>
        /// <param name="forceValid">强制表单验证_表单验证插件内部方法_</param>
        /// <param name="inIframe">在iframe框架内</param>
        /// <param name="ajaxForm">你定义的表单Ajax方法的名字</param>
        /// <param name="ajaxPrompt">你自己的提示方法或是显示对象，如果定义此处必须定义下面的onError,onSuccess参数。</param>
        /// <param name="onSuccess">设置提交表单时候Ajax方法中的请求成功的函数</param>
        /// <param name="onError">设置提交表单时候Ajax方法中的请求失败的函数</param>
        /// <param name="oneByOneVerify">自定义按钮时使用ajax的方式一个一个验证元素是否有效</param>
        /// <returns></returns>
        public static string GetFormValidatorJavaScript(UIContextBase.FormValidator c, IModels model, Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null, bool oneByOneVerify = false)
        {
            // In the context's signature the model comes last, after oneByOneVerify, not second as
            // in this wrapper's parameter list.
            return CurrentUIContext.GetFormValidatorJavaScript(c, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError, oneByOneVerify, model);
        }

        /// <summary>
        /// 将UIContext的TreeTable控制器转换为UI代码
        /// </summary>
        /// <param name="c">TreeTable控制器类</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.TreeTable c)
        {
            // This binds only for a TreeTable-typed argument. Paged data for it goes through the
            // TreeTable ToResultJson overload below.
            return CurrentUIContext.ToHtml(c);
        }
        /// <summary>
        /// 将查询数据库数据集和查询条件相关对象转换成字符串类型JSON数据
        /// </summary>
        /// <typeparam name="T">EF创建的对象类型</typeparam>
        /// <param name="c"></param>
        /// <param name="pageCurrent">查询的页数</param>
        /// <param name="count">查询总记录数</param>
        /// <param name="list">EF数据项集合</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static GridResult ToResultJson<T>(this UIContextBase.TreeTable c, long pageCurrent, long count, IList<T> list) where T : class,new()
        {
            // There is no IEnumerable overload for TreeTable. Callers holding a query must
            // materialize it to an IList before calling.
            return CurrentUIContext.ToResultJson<T>(c, pageCurrent, count, list);
        }

        /// <summary>
        /// 将ChosenListDisable类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> ChosenListDisable类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.ChosenListDisable c)
        {
            return CurrentUIContext.ToHtml(c);
        }

        /// <summary>
        /// 将DoubleTextList类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> DoubleTextList类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.DoubleTextList c)
        {
            return CurrentUIContext.ToHtml(c);
        }


        /// <summary>
        /// 将KindEditorList类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> KindEditorList类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.KindEditorList c)
        {
            return CurrentUIContext.ToHtml(c);
        }

        /// <summary>
        /// 将QuestionsAndAnswersEditorList类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> QuestionsAndAnswersEditorList类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.QuestionsAndAnswersEditorList c)
        {
            return CurrentUIContext.ToHtml(c);
        }

        /// <summary>
        /// 将RateMessageList类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> RateMessageList类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.RateMessageList c)
        {
            return CurrentUIContext.ToHtml(c);
        }

        /// <summary>
        /// 将TextImageEditorList类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> TextImageEditorList类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.TextImageEditorList c)
        {
            return CurrentUIContext.ToHtml(c);
        }

        #region 文件上传控件输出
        /// <summary>
        /// 将UploaderWoffFile控件类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> UploaderWoffFile控件类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.UploaderWoffFile c)
        {
            // Each uploader type has its own overload, so the font or image kind is chosen by the
            // argument's compile-time type, not inspected at run time.
            return CurrentUIContext.ToHtml(c);
        }
        /// <summary>
        /// 将UploaderWoff2File控件类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> UploaderWoff2File控件类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.UploaderWoff2File c)
        {
            return CurrentUIContext.ToHtml(c);
        }
        /// <summary>
        /// 将UploaderTtfFile控件类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> UploaderTtfFile控件类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.UploaderTtfFile c)
        {
            return CurrentUIContext.ToHtml(c);
        }
        /// <summary>
        /// 将UploaderEotFile控件类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> UploaderEotFile控件类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.UploaderEotFile c)
        {
            return CurrentUIContext.ToHtml(c);
        }
        /// <summary>
        /// 将UploaderSvgFile控件类对象输出转换为UI代码
        /// </summary>
        /// <param name="c"> UploaderSvgFile控件类对象</param>
        /// <returns>返回的UI代码再转换为UI实例类型</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(this UIContextBase.UploaderSvgFile c)
        {
            // The SVG uploader is bound the same way as the font uploaders above. Adding a new
            // uploader type needs its own overload here to reach the context.
            return CurrentUIContext.ToHtml(c);
        }
        #endregion
    }
}
