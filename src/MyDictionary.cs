/*
 * A Dictionary subclass that adds add-or-overwrite helpers, typed getters that fall back to a
 * default supplied by the caller, URL-style string builders and two re-ordering methods. The
 * hiding ContainsKey answers false for a null key, and most getters call it first, so a missing or
 * null key yields the default. The getters convert with System.Convert or pass the work to
 * helpers, and a failed conversion returns the default instead of throwing. SortAscii and Sort
 * return new dictionaries filled in key order. ToUrl and ToUtf8Url join entries in enumeration
 * order, so sort first when the output order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanravia
{
    /// <summary>  
    /// 继承Dictionary，重写常用方法...
    /// </summary> 
    public class MyDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        #region AddOrCover添加或是覆盖原有的Key和Value

        /// <summary>
        /// 添加或是覆盖原有的Key和Value/如果已经存在会被覆盖/如果不存在则会被添加
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public MyDictionary<TKey, TValue> Lanravia_AddOrCover(KeyValuePair<TKey, TValue> value)
        {
            // This calls the hiding ContainsKey, which returns false for a null key. A null key
            // therefore falls through to Add, and Dictionary rejects it with
            // ArgumentNullException. Returning this lets calls be chained.
            if (this.ContainsKey(value.Key))
                this[value.Key] = value.Value;
            else
                this.Add(value.Key, value.Value);

            return this;
        }

        /// <summary>
        /// 添加或是覆盖原有的Key和Value/如果已经存在会被覆盖/如果不存在则会被添加
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public MyDictionary<TKey, TValue> Lanravia_AddOrCover(TKey key, TValue value)
        {
            // Same add-or-overwrite rule as the pair overload. It returns this so that several
            // pairs can be chained in one expression.
            if (this.ContainsKey(key))
                this[key] = value;
            else
                this.Add(key, value);

            return this;
        }

        /// <summary>
        /// 批量添加或是覆盖原有的Key和Value/如果已经存在会被覆盖/如果不存在则会被添加
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public MyDictionary<TKey, TValue> Lanravia_AddRangeOrCover(IDictionary<TKey, TValue> items)
        {
            if (items != null)
            {
                foreach (KeyValuePair<TKey, TValue> item in items)
                {
                    // The indexer setter adds a missing key and overwrites an existing one, so no
                    // ContainsKey test is needed here. A null items argument leaves the dictionary
                    // unchanged.
                    this[item.Key] = item.Value;
                }
            }

            return this;
        }

        #endregion

        #region 重写

        /// <summary>
        /// 包含Key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        new public bool ContainsKey(TKey key)
        {
            // Declared with new, this hides the base method rather than overriding it. Calls made
            // through a Dictionary<TKey, TValue> or IDictionary reference reach the base version,
            // which throws on a null key instead of returning false.
            if (key == null)
                return false;

            return base.ContainsKey(key);
        }

        #region 获取值

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetStringValue(TKey key)
        {
            return GetStringValue(key, "");
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public string GetStringValue(TKey key, string yuan)
        {
            if (!this.ContainsKey(key))
                return yuan;

            // A missing key returns yuan as given, untrimmed. A present null value returns an
            // empty string. Any other value is converted with ToString and trimmed, so " 12 "
            // becomes "12".
            return (this[key] == null ? "" : this[key].ToString()).Trim();
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public decimal GetDecimalValue(TKey key, decimal yuan)
        {
            if (!this.ContainsKey(key))
                return yuan;

            try
            {
                // Convert.ToDecimal returns 0 for a stored null, so a present null value gives 0
                // rather than yuan. Strings are parsed with the current culture. A
                // FormatException, InvalidCastException or OverflowException falls back to yuan.
                return Convert.ToDecimal(this[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public int GetIntValue(TKey key, int yuan)
        {
            if (!this.ContainsKey(key))
                return yuan;

            try
            {
                // Convert.ToInt32 rounds a stored double to the nearest even integer on a tie, so
                // 2.5 gives 2 and 3.5 gives 4. The string "2.5" is rejected and falls back to
                // yuan, as does any value outside the int range.
                return Convert.ToInt32(this[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public long GetLongValue(TKey key, long yuan)
        {
            if (!this.ContainsKey(key))
                return yuan;

            try
            {
                // Same rules as GetIntValue, but over the long range. A stored null converts to 0
                // rather than yuan.
                return Convert.ToInt64(this[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public bool GetBoolValue(TKey key, bool yuan)
        {
            if (!this.ContainsKey(key))
                return yuan;

            try
            {
                // Convert.ToBoolean accepts "true" or "False" in any case, and maps numbers to
                // true when nonzero. The string "1" throws and returns yuan. A stored null
                // converts to false.
                return Convert.ToBoolean(this[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public bool? GetBool2Value(TKey key, bool? yuan)
        {
            if (!this.ContainsKey(key))
                return yuan;

            // Unlike GetBoolValue, a stored null returns yuan here instead of false, so callers
            // can tell an absent or null value from an explicit false.
            if (this[key] == null)
                return yuan;

            try
            {
                return Convert.ToBoolean(this[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="compare"></param>
        /// <returns></returns>
        public bool GetBoolValue(TKey key, object compare)
        {
            if (!this.ContainsKey(key))
                return false;

            // object.Equals compares boxed values by type as well as value, so a stored int 1 does
            // not equal a long 1L or the string "1". Passing a bool literal as the second argument
            // selects the bool overload above, not this comparison.
            return object.Equals(this[key], compare);
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public DateTime GetDateTimeValue(TKey key, DateTime yuan)
        {
            if (!this.ContainsKey(key))
                return yuan;

            try
            {
                // A stored null converts to DateTime.MinValue rather than yuan. Strings are parsed
                // with the current culture.
                return Convert.ToDateTime(this[key]);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public T GetEnumValue<T>(TKey key, T yuan)
            where T : struct, IComparable, IFormattable, IConvertible
        {
            if (!this.ContainsKey(key))
                return yuan;

            // Conversion and the fallback to yuan are left to SetHelper.GetEnum; this method only
            // handles the missing-key case.
            return SetHelper.GetEnum<T>(this[key], yuan);
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public TValue GetValueOrDefault(TKey key, TValue defaultValue = default(TValue))
        {
            TValue value;
            // The null check stops TryGetValue from throwing ArgumentNullException, and Count > 0
            // skips the lookup on an empty dictionary. In either case defaultValue is returned.
            if (this.Count > 0 && key != null && TryGetValue(key, out value))
                return value;
            else
                return defaultValue;
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public TValue GetValueOrCreate(TKey key, Func<TValue> defaultValue)
        {
            TValue value;

            // The factory runs only when the key is absent, and its result is stored before it is
            // returned. A later call with the same key gets the stored value back without calling
            // the factory again.
            if (this.Count > 0 && TryGetValue(key, out value))
                return value;

            this[key] = value = defaultValue();

            return value;
        }

        /// <summary>
        /// 获得Dictionary的Value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public T GetValueOrDefault<T>(TKey key, T yuan)
        {
            if (!this.ContainsKey(key))
                return yuan;

            try
            {
                // Exceptions thrown by Lanravia_ConvertOrDefault are also caught and mapped to
                // yuan.
                return ObjectExtensions.Lanravia_ConvertOrDefault<T>(this[key], yuan);
            }
            catch
            {
                return yuan;
            }
        }

        #endregion

        #endregion

        #region ToString

        /// <summary>
        /// 组合成字符串
        /// </summary>
        /// <param name="isEncode"></param>
        /// <param name="isUpper"></param>
        /// <returns></returns>
        public string ToUrl(bool isEncode = true, bool isUpper = false)
        {
            string str = "";
            if (this != null && this.Count > 0)
            {
                foreach (var item in this)
                {
                    // Entries are joined in the dictionary's enumeration order. Only values are
                    // encoded; keys go in as their ToString text, and a null value becomes an
                    // empty string.
                    string value = (item.Value == null ? "" : item.Value.ToString());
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

                    str += "&" + (item.Key == null ? null : item.Key.ToString()) + "=" + value;
                }
                // Every entry was prefixed with "&", so dropping the first character removes the
                // leading separator. For {a: "1", b: null} the loop builds "&a=1&b=" and this
                // returns "a=1&b=". An empty dictionary skips this block and returns "".
                str = str.Substring(1);
            }

            return str;
        }

        /// <summary>
        /// 获得Url/格式:k=v&k2=v2
        /// </summary>
        /// <returns></returns>
        public string ToUtf8Url()
        {
            string str = "";
            if (this != null && this.Count > 0)
            {
                foreach (var item in this)
                {
                    // Values are only round-tripped through UTF-8, not percent-encoded, so
                    // characters such as "&" or "=" in a value pass through unchanged.
                    string value = ToUtf8((item.Value == null ? "" : item.Value.ToString()));
                    str += "&" + (item.Key == null ? null : item.Key.ToString()) + "=" + value;
                }
                str = str.Substring(1);
            }

            return str;
        }

        /// <summary>
        /// 解析为UTF-8
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string ToUtf8(string str)
        {
            System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
            Byte[] encodedBytes = utf8.GetBytes(str);
            // Encoding and decoding with a default UTF8Encoding returns an equal string for
            // well-formed text. An unpaired surrogate is replaced with U+FFFD, because this
            // encoder does not throw on invalid input.
            return utf8.GetString(encodedBytes);
        }

        #endregion

        #region Ascii 按 A~Z 顺依排序获得

        /// <summary>
        /// 按 A~Z 顺依排序获得
        /// </summary>
        /// <returns></returns>
        public MyDictionary<TKey, TValue> SortAscii()
        {
            IList<string> keys = new List<string>();
            MyDictionary<string, KeyValuePair<TKey, TValue>> asc = new MyDictionary<string, KeyValuePair<TKey, TValue>>();
            if (this != null)
            {
                foreach (var item in this)
                {
                    // Keys are ordered by their Lanravia_ToJsonString text, which also becomes the
                    // lookup key in asc. If two keys yield the same text, asc.Add throws
                    // ArgumentException.
                    keys.Add(item.Key.Lanravia_ToJsonString());
                    asc.Add(item.Key.Lanravia_ToJsonString(), item);
                }
            }
            var array = keys.ToArray();
            // string.CompareOrdinal compares character codes, so uppercase letters sort before
            // lowercase. Keys "b", "a" and "B" come out as "B", "a", "b", whatever the current
            // culture.
            Array.Sort(array, string.CompareOrdinal);
            MyDictionary<TKey, TValue> idc = new MyDictionary<TKey, TValue>();
            if (this != null)
            {
                foreach (var item in array)
                {
                    // The result is a new dictionary filled in sorted order; this dictionary is
                    // left unchanged.
                    idc.Lanravia_AddOrCover(asc[item]);
                }
            }

            return idc;
        }

        #endregion

        #region 按key顺序排序（暂不考虑数据类型）

        /// <summary>
        /// 按key顺序排序（暂不考虑数据类型）
        /// </summary>
        /// <returns></returns>
        public MyDictionary<TKey, TValue> Sort()
        {
            // SortedDictionary uses the default comparer for TKey, so string keys are ordered by
            // culture-sensitive comparison here, unlike the ordinal order of SortAscii. A key type
            // that does not implement IComparable throws once two keys are compared.
            var aa = new SortedDictionary<TKey, TValue>(this);

            MyDictionary<TKey, TValue> MyDictionary = new MyDictionary<TKey, TValue>();

            foreach (var key in aa.Keys)
                MyDictionary.Add(key, aa[key]);

            return MyDictionary;
        }

        #endregion
    }
}
