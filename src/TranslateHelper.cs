/*
 * Chooses a translation engine by the configured mode and forwards text and HTML translation to
 * it. GetHelper scans the types that implement ITranslateHelper, creates each one, and keeps the
 * first whose key equals the mode. ReSet clears the cached engine, so the next call searches
 * again. When no engine matches, both translate methods return false with a message instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 机器翻译帮助类:按TranslateConfig.Mode选用ITranslateHelper引擎
    /// </summary>
    public static class TranslateHelper
    {
        /// <summary>
        /// 翻译引擎接口,实现类需有公共无参构造
        /// </summary>
        public interface ITranslateHelper
        {
            /// <summary>
            /// 模式(Key)与名称(Value)
            /// </summary>
            KeyValuePair<string, string> GetValueName();
            /// <summary>
            /// 翻译文字,to/from为LanguageInfo的ID
            /// </summary>
            KeyValuePair<bool, string> Translate(string text, long to, long from);
            /// <summary>
            /// 翻译Html,只翻译文字节点
            /// </summary>
            KeyValuePair<bool, string> TranslateHtml(string html, long to, long from);
        }

        /// <summary>
        /// Null means no engine has been chosen yet, or ReSet has cleared it.
        /// </summary>
        private static ITranslateHelper current = null;

        /// <summary>
        /// 获取模式列表
        /// </summary>
        public static Dictionary<string, string> GetModeList()
        {
            return TranslateConfigManager.GetModeList();
        }

        /// <summary>
        /// 当前模式,未设置时取第一个引擎
        /// </summary>
        public static string GetCurrent()
        {
            var mode = TranslateConfigManager.GetConfigByCache().Mode;
            if (string.IsNullOrWhiteSpace(mode))
            {
                // With no configured mode, the first listed mode is used; an empty list gives "",
                // which matches only an engine whose key is "".
                mode = GetModeList().Keys.FirstOrDefault() ?? "";
            }
            return mode;
        }

        /// <summary>
        /// 配置变更后重置当前引擎
        /// </summary>
        public static void ReSet()
        {
            current = null;
        }

        private static ITranslateHelper GetHelper()
        {
            // Reading the field once into a local means a concurrent ReSet cannot change what this
            // call returns.
            var helper = current;
            // If no engine matches, current stays null, so each call repeats the full scan.
            if (helper == null)
            {
                var mode = GetCurrent();
                foreach (Type type in AssemblyHelper.GetItemClassTypes(typeof(ITranslateHelper)))
                {
                    if (type.IsAbstract || type.IsGenericType) continue;
                    // Each candidate is created with its parameterless constructor just to read
                    // its key, and non-matching instances are discarded.
                    var temp = (ITranslateHelper)Activator.CreateInstance(type);
                    // The comparison is ordinal and case-sensitive.
                    if (temp.GetValueName().Key == mode)
                    {
                        helper = current = temp;
                        break;
                    }
                }
            }
            return helper;
        }

        /// <summary>
        /// 翻译文字
        /// </summary>
        public static KeyValuePair<bool, string> Translate(string text, long to, long from)
        {
            var helper = GetHelper();
            if (helper == null) return new KeyValuePair<bool, string>(false, "未找到翻译工具");
            return helper.Translate(text, to, from);
        }

        /// <summary>
        /// 翻译Html
        /// </summary>
        public static KeyValuePair<bool, string> TranslateHtml(string html, long to, long from)
        {
            var helper = GetHelper();
            if (helper == null) return new KeyValuePair<bool, string>(false, "未找到翻译工具");
            return helper.TranslateHtml(html, to, from);
        }
    }
}
