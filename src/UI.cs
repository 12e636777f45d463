/*
 * Copies form values into model objects and builds lookup lists for UI configuration. GetPostValue
 * and SetChangeValue walk a list of form validator items and skip items whose control does not
 * post a value back. Every assignment goes through SetPropertyValue, which finds a writable public
 * property by name ignoring case, converts the value with IModels.ConvertValue and logs failures
 * instead of throwing. The remaining helpers escape text for JavaScript, discover concrete
 * UIContextBase types by reflection, and turn enums into name-to-description dictionaries;
 * UIExtensions forwards a few of them as extension methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// UI静态帮助方法（继承UIContextBase，以便 UI.FormValidator / UI.SimpleGrid / UI.SimpleFormValidator 可用）
    /// </summary>
    public abstract class UI : UIContextBase
    {
        /// <summary>
        /// 按表单验证项从Post表单中取值填充model（未提交的字段、不回传值的控件不修改）
        /// </summary>
        public static T GetPostValue<T>(T model, IList<FormValidatorItem> items) where T : class
        {
            if (model == null || items == null)
            {
                return model;
            }
            foreach (var li in items)
            {
                if (li == null || string.IsNullOrWhiteSpace(li.name) || !li.ToControl().UpdateValue())
                {
                    continue;
                }
                // The null default tells an absent field from an empty one: a field that was not
                // posted comes back null and the property keeps its value, while a posted empty
                // string is still written.
                string val = PostHelper.Get(li.name, null);
                if (val == null)
                {
                    continue;
                }
                // Conversion errors are logged inside SetPropertyValue, so one bad value does not
                // stop the remaining items from being applied.
                SetPropertyValue(model, li.name, val);
            }
            return model;
        }

        /// <summary>
        /// 将newModel中表单验证项对应的字段值复制到oldModel
        /// </summary>
        /// <param name="exceptNames">不复制的字段</param>
        /// <param name="ignoreDisable">为true时禁用的项不复制</param>
        public static T SetChangeValue<T, TNew>(T oldModel, TNew newModel, IList<FormValidatorItem> items, IList<string> exceptNames = null, bool ignoreDisable = false) where T : class where TNew : class
        {
            if (oldModel == null || newModel == null || items == null)
            {
                return oldModel;
            }
            foreach (var li in items)
            {
                // Items are skipped when they have no name, when their control does not post back
                // a value, or, with ignoreDisable set, when they are marked Disable.
                if (li == null || string.IsNullOrWhiteSpace(li.name) || !li.ToControl().UpdateValue() || (ignoreDisable && li.Disable))
                {
                    continue;
                }
                // Excluded names match regardless of case, so "Title" in exceptNames also blocks
                // an item named "title".
                if (exceptNames != null && exceptNames.Any(m => string.Equals(m, li.name, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                // The source property is looked up on newModel's runtime type, and its declared
                // name is then used on the target. The two models only need matching property
                // names, not the same type.
                var p = newModel.GetType().GetProperty(li.name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p != null && p.CanRead)
                {
                    SetPropertyValue(oldModel, p.Name, p.GetValue(newModel, null));
                }
            }
            return oldModel;
        }

        private static void SetPropertyValue(object model, string name, object value)
        {
            var p = model.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            // A missing or read-only target property is ignored, so items may name form fields
            // that this model lacks.
            if (p == null || !p.CanWrite)
            {
                return;
            }
            try
            {
                // Any exception from the conversion or the setter is caught and written to the
                // debug log, and the property is left unchanged.
                p.SetValue(model, IModels.ConvertValue(value, p.PropertyType), null);
            }
            catch (Exception ex)
            {
                LogHelper.DeBug(ex.Lanravia_ToJsonString());
            }
        }

        /// <summary>
        /// 转义为可放入js字符串（单/双引号）中的内容
        /// </summary>
        public static string Replace(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            // Backslashes are doubled first so the backslashes added by later replacements are not
            // doubled again; for example, a'b becomes a\'b. Turning "</" into "<\/" keeps a value
            // such as </script> from ending an inline script block.
            return str.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("</", "<\\/");
        }

        /// <summary>
        /// 转换为js可用的值表达式
        /// </summary>
        public static string GetJavaEscapeValue(string str)
        {
            return EncodingHelper.GetJsUseValue(str);
        }

        /// <summary>
        /// 系统中可用的UI列表（类型全名，名称）
        /// </summary>
        public static Dictionary<string, string> GetUIList()
        {
            var list = new Dictionary<string, string>();
            Type[] types;
            try
            {
                types = typeof(UIContextBase).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // When some types fail to load, the exception's Types array still holds the
                // loadable ones, with nulls for the rest. Those are kept instead of losing the
                // whole list.
                types = ex.Types.Where(m => m != null).ToArray();
            }
            foreach (var t in types)
            {
                // Only concrete classes with a public parameterless constructor qualify. Each one
                // is instantiated just to ask for its key and display name, and a later type with
                // the same key overwrites an earlier one.
                if (t.IsClass && !t.IsAbstract && typeof(UIContextBase).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    var vn = ((UIContextBase)Activator.CreateInstance(t)).GetValueName();
                    list[vn.Key] = vn.Value;
                }
            }
            return list;
        }

        /// <summary>
        /// 控件类型列表
        /// </summary>
        public static Dictionary<string, string> GetDoNetControlList()
        {
            return GetEnumList(DoNetControl.TextBox);
        }

        /// <summary>
        /// 正则验证类型列表
        /// </summary>
        public static Dictionary<string, string> GetValidTypeList()
        {
            return GetEnumList(RegexEnum.none);
        }

        /// <summary>
        /// 表单限制类型列表
        /// </summary>
        public static Dictionary<string, string> GetFormValidTypeList()
        {
            return GetEnumList(FormValidType.Size);
        }

        private static Dictionary<string, string> GetEnumList<T>(T value) where T : struct, IComparable, IFormattable, IConvertible
        {
            // Keys are the enum member names from ToString, and values are their descriptions.
            return EnumExtensions.GetValueEnumList(value).ToDictionary(x => x.Value.ToString(), x => ((System.Enum)(object)x.Value).Lanravia_GetDescription());
        }
    }

    public static class UIExtensions
    {
        /// <summary>
        /// 见 UI.SetChangeValue
        /// </summary>
        public static T SetChangeValue<T, TNew>(this T oldModel, TNew newModel, IList<UIContextBase.FormValidatorItem> items, IList<string> exceptNames = null, bool ignoreDisable = false) where T : IModels where TNew : class
        {
            return UI.SetChangeValue(oldModel, newModel, items, exceptNames, ignoreDisable);
        }

        /// <summary>
        /// 构建初始化属性（文本框）
        /// </summary>
        public static UIContextBase.FormValidatorItem Creat<T>(this UIContextBase.FormValidatorItem op, string title, System.Linq.Expressions.Expression<Func<T, object>> serviceFun) where T : IModels
        {
            // Same as the full Creat, with the control fixed to DoNetControl.TextBox.
            return op.Creat<T>(title, serviceFun, DoNetControl.TextBox);
        }

        /// <summary>
        /// 增加表格列（align 对齐方式，width 宽度）
        /// </summary>
        public static UIContextBase.FlexiGrid<T> AddGridColumn<T>(this UIContextBase.FlexiGrid<T> grid, string displayName, string Name, GridServiceFun.ServiceExeFun<T> serviceFun, string align = "left", int width = 50) where T : class
        {
            // Maps the lowercase optional parameters onto the instance method's Align and Width
            // parameters.
            return grid.AddGridColumn(displayName, Name, serviceFun, Align: align, Width: width);
        }

        /// <summary>
        /// 增加开关列（Url 提交地址，width 宽度）
        /// </summary>
        public static UIContextBase.FlexiGrid<T> AddGridColumnSwitch<T>(this UIContextBase.FlexiGrid<T> grid, string controller, string displayName, string Name, GridServiceFun.ServiceExeFun<T> serviceFun, string Url, int width = 60) where T : class
        {
            return grid.AddGridColumnSwitch(controller, displayName, Name, serviceFun, Url, Width: width);
        }

        /// <summary>
        /// 设置显示时提示（placeholder 获取焦点时提示，default0 为空时提示）
        /// </summary>
        public static UIContextBase.FormValidatorItem SetOnShow(this UIContextBase.FormValidatorItem item, string onshow, string placeholder, string default0 = "")
        {
            return item.SetOnShow(onshow, placeholder, default0);
        }
    }
}
