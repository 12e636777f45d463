/*
 * Extension methods on IDictionary that write entries with overwrite semantics, read values with a
 * caller-supplied fallback, and join entries into a query string. The typed getters share one
 * pattern. A null dictionary or an absent key returns the fallback. Otherwise the stored value
 * goes through a Convert call, and a conversion exception also returns the fallback. GetEnumValue
 * hands conversion to Lanravia_ConvertOrDefault in ObjectExtensions. ToUrl and ToUtf8Url join
 * pairs with "&" and "=" in the dictionary's enumeration order and never encode keys.
 */
using System;
using System.Collections.Generic;
using Lanravia;

namespace Lanravia
{
    public static class IDictionaryExtensions
    {
        /// <summary>
        /// 如果保存过，则直接更新；否则新增。
        /// </summary>
        public static IDictionary<TKey, TValue> Lanravia_AddOrCover<TKey, TValue>(this IDictionary<TKey, TValue> dict, KeyValuePair<TKey, TValue> value)
        {
            // Add is reached only for absent keys, so it never throws for a duplicate. A null key
            // still throws from ContainsKey on Dictionary<TKey,TValue>.
            if (dict.ContainsKey(value.Key))
            {
                dict[value.Key] = value.Value;
            }
            else
            {
                dict.Add(value.Key, value.Value);
            }

            // Returns the same instance so calls can be chained.
            return dict;
        }

        /// <summary>
        /// 如果保存过，则直接更新；否则新增。
        /// </summary>
        public static IDictionary<TKey, TValue> Lanravia_AddOrCover<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            // Same add-or-overwrite rule as the pair overload.
            if (dict.ContainsKey(key))
            {
                dict[key] = value;
            }
            else
            {
                dict.Add(key, value);
            }

            return dict;
        }

        /// <summary>
        /// Add range or cover
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public static IDictionary<TKey, TValue> Lanravia_AddRangeOrCover<TKey, TValue>(this IDictionary<TKey, TValue> dict, IDictionary<TKey, TValue> items)
        {
            // A null items argument leaves dict unchanged; a null dict throws on the first item.
            if (items != null)
            {
                foreach (var item in items)
                {
                    // The indexer setter adds or overwrites, so for a key already in dict the
                    // value from items wins.
                    dict[item.Key] = item.Value;
                }
            }

            return dict;
        }

        public static TValue Lanravia_GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default(TValue))
        {
            TValue val;

            // Guards a null dict, an empty dict and a null key before TryGetValue, which throws on
            // a null key for Dictionary; for value-type keys the null test is always true.
            if (dict != null && dict.Count > 0 && key != null && dict.TryGetValue(key, out val))
            {
                return val;
            }

            return defaultValue;
        }

        /// <summary>
        /// 取得指定键的字符串值。如果没有找到，则返回空字符串。
        /// </summary>
        public static string GetStringValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
        {
            return GetStringValue(dict, key, "");
        }

        /// <summary>
        /// 取得指定键的字符串值。如果没有找到，则返回默认值。
        /// </summary>
        public static string GetStringValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, string yuan)
        {
            if (dict == null)
            {
                return yuan;
            }

            if (!dict.ContainsKey(key))
            {
                return yuan;
            }

            // A present key holding null gives "" rather than yuan: with {"a": null}, key "a" and
            // yuan "x", the result is "".
            return dict[key]?.ToString() ?? "";
        }

        /// <summary>
        /// 取得指定键的decimal值，如果没有找到，则返回默认值。
        /// </summary>
        public static decimal GetDecimalValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, decimal yuan)
        {
            if (dict == null)
            {
                return yuan;
            }

            if (!dict.ContainsKey(key))
            {
                return yuan;
            }

            try
            {
                // A present key holding null gives 0, because Convert.ToDecimal maps null to 0.
                // Strings are parsed under the current culture. A failure such as "abc" is caught
                // and returns yuan.
                return Convert.ToDecimal(dict[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 取得指定键的int值，如果没有找到，则返回默认值。
        /// </summary>
        public static int GetIntValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, int yuan)
        {
            if (dict == null)
            {
                return yuan;
            }

            if (!dict.ContainsKey(key))
            {
                return yuan;
            }

            try
            {
                // Convert.ToInt32 rounds to even, so 2.5 gives 2 and 3.5 gives 4. A long of
                // 3000000000 overflows, the exception is caught and yuan is returned.
                return Convert.ToInt32(dict[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 取得指定键的long值，如果没有找到，则返回0。
        /// </summary>
        public static long GetLongValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
        {
            // Uses 0 as the fallback.
            return GetLongValue(dict, key, 0);
        }

        /// <summary>
        /// 取得指定键的long值，如果没有找到，则返回默认值。
        /// </summary>
        public static long GetLongValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, long yuan)
        {
            if (dict == null)
            {
                return yuan;
            }

            if (!dict.ContainsKey(key))
            {
                return yuan;
            }

            try
            {
                return Convert.ToInt64(dict[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 取得指定键的bool值，如果没有找到，则返回默认值。
        /// </summary>
        public static bool GetBoolValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, bool yuan)
        {
            if (dict == null)
            {
                return yuan;
            }

            if (!dict.ContainsKey(key))
            {
                return yuan;
            }

            try
            {
                // Accepts "true" or "False" in any case and treats nonzero numbers as true. The
                // string "1" throws FormatException, which is caught and returns yuan.
                return Convert.ToBoolean(dict[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 是否为默认值，是则返回true
        /// </summary>
        public static bool GetBoolValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, object compare)
        {
            if (dict == null)
            {
                return compare.Equals(null);
            }

            if (!dict.ContainsKey(key))
            {
                return false;
            }

            // The static object.Equals tolerates null on either side, but boxed values of
            // different types differ: a stored int 1 compared with a long 1 gives false.
            return object.Equals(dict[key], compare);
        }

        /// <summary>
        /// 取得指定键的DateTime值，如果没有找到，则返回默认值。
        /// </summary>
        public static DateTime GetDateTimeValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, DateTime yuan)
        {
            if (dict == null)
            {
                return yuan;
            }

            if (!dict.ContainsKey(key))
            {
                return yuan;
            }

            try
            {
                // Strings are parsed under the current culture; a present key holding null gives
                // DateTime.MinValue, not yuan.
                return Convert.ToDateTime(dict[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 取得指定键的枚举值，如果没有找到，则返回默认值。
        /// </summary>
        public static T GetEnumValue<T, TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, T yuan) where T : struct, IComparable, IFormattable, IConvertible
        {
            if (dict == null)
            {
                return yuan;
            }

            if (!dict.ContainsKey(key))
            {
                return yuan;
            }

            // For enum targets, ConvertOrDefault accepts numeric strings, case-insensitive names
            // or underlying integral values, and returns yuan when conversion fails.
            return dict[key].Lanravia_ConvertOrDefault(yuan);
        }

        /// <summary>
        /// 转Url参数格式
        /// </summary>
        public static string ToUrl<TKey, TValue>(this IDictionary<TKey, TValue> dict, bool isEncode = true, bool isUpper = false)
        {
            var query = "";

            if (dict != null && dict.Count > 0)
            {
                foreach (var paraValue in dict)
                {
                    // A null value becomes empty, producing "key=".
                    var value = paraValue.Value?.ToString() ?? "";

                    if (isEncode)
                    {
                        if (isUpper)
                        {
                            value = EncodingHelper.UrlEncodeUpper(value);
                        }
                        else
                        {
                            value = EncodingHelper.UrlEncode(value);
                        }
                    }

                    // A null key yields "=value"; keys are appended without encoding.
                    query += "&" + paraValue.Key?.ToString() + "=" + value;
                }

                // Drops the leading "&": {a:1, b:2} builds "&a=1&b=2" and becomes "a=1&b=2". A
                // null or empty dict returns "".
                query = query.Substring(1);
            }

            return query;
        }

        /// <summary>
        /// 转Url参数格式
        /// </summary>
        public static string ToUtf8Url<TKey, TValue>(this IDictionary<TKey, TValue> dict)
        {
            var query = "";

            if (dict != null && dict.Count > 0)
            {
                foreach (var paraValue in dict)
                {
                    // Values are not URL-encoded. ToUtf8 round-trips the text through UTF-8 bytes,
                    // which returns equal text except that lone surrogates become U+FFFD.
                    var value = ToUtf8(paraValue.Value?.ToString() ?? "");
                    query += "&" + paraValue.Key?.ToString() + "=" + value;
                }

                query = query.Substring(1);
            }

            return query;
        }

        static string ToUtf8(string str)
        {
            var value = new System.Text.UTF8Encoding();
            return value.GetString(value.GetBytes(str));
        }
    }
}
