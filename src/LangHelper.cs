/*
 * Returns the translated text of a language pack item. When the item is missing, it returns the
 * given default instead and submits the item for collection once, until ReSet clears that record.
 */
using Lanravia.BLL;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// 语言包帮助类
    /// </summary>
    public static class LangHelper
    {
        /// <summary>
        /// 已提交收集的语言项(command|code)，避免重复写入
        /// </summary>
        private static readonly ConcurrentDictionary<string, bool> Collected = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// 获取语言文本，找不到时返回默认文本并收集到语言包
        /// </summary>
        /// <param name="lang">语言ID</param>
        /// <param name="command">语言包命令</param>
        /// <param name="key">语言项编码</param>
        /// <param name="defaultText">默认文本</param>
        /// <param name="translate">是否翻译</param>
        /// <param name="defaultLanguage">默认文本所属语言</param>
        public static string GetLang(long lang, string command, string key, string defaultText, bool translate, long defaultLanguage = 0)
        {
            // Nothing is looked up or collected when translation is off, the default text is
            // empty, or the command or key is blank.
            if (!translate || string.IsNullOrEmpty(defaultText) || string.IsNullOrWhiteSpace(command) || string.IsNullOrWhiteSpace(key))
            {
                return defaultText;
            }
            try
            {
                // 与LangPackCollectManager.Insert一致：超过64位的编码用MD5
                string code = key.Length > 64 ? EncodingHelper.GetMd5(key) : key;
                // Example: a 70-character key is looked up and deduplicated by its MD5.
                Dictionary<string, string> dict = LangPackCollectManager.GetDictionary(command, lang);
                string value;
                if (dict != null && dict.TryGetValue(code, out value))
                {
                    // A stored but empty translation still falls back to the default text.
                    return string.IsNullOrEmpty(value) ? defaultText : value;
                }
                // TryAdd succeeds only for the first caller with a given command|code pair, so
                // concurrent requests submit a single insert.
                if (Collected.TryAdd(command + "|" + code, true))
                {
                    var task = LangPackCollectManager.Insert(false, command, key, lang, defaultText, defaultLanguage);
                }
            }
            catch (Exception ex)
            {
                LogHelper.DeBug("获取语言包失败：" + ex.Message);
            }
            return defaultText;
        }

        /// <summary>
        /// 重置语言包缓存
        /// </summary>
        public static void ReSet()
        {
            // Only clears the record of submitted items, so missing items get submitted again.
            Collected.Clear();
        }
    }
}
