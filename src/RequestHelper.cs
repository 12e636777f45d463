/*
 * Reads request input from ASP.NET's HttpContext. PostHelper covers form fields and the raw
 * request body, while RequestHelper merges the query string and the form. Single-value getters go
 * through Get(key, yuan), which trims a present value and returns the caller's default when the
 * key is absent. Typed variants parse that text and fall back to the default on any exception,
 * while the one-argument string variants return null instead. Dictionary and JSON builders copy
 * each non-null key and then either sort with MyDictionary.SortAscii or serialize; without a
 * current request the single-value getters return null or the caller's default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;

namespace Lanravia
{
    /// <summary>
    /// 处理 Post 参数
    /// </summary>
    public class PostHelper
    {
        /// <summary>
        /// 获取 Post 参数
        /// </summary>
        /// <returns></returns>
        public static string Get()
        {
            if (HttpContext.Current != null)
            {
                // Serializing the whole form collection is left to Lanravia_ToJsonString. A null
                // result means there is no current request.
                return HttpContext.Current.Request.Form.Lanravia_ToJsonString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static object GetObject(string key)
        {
            if (HttpContext.Current != null)
            {
                // A form field posted more than once comes back from the NameValueCollection
                // indexer as its values joined with commas. An absent field gives null.
                return HttpContext.Current.Request.Form[key];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Get(string key)
        {
            return Get(key, "");
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static string Get(string key, string yuan)
        {
            string value = "";
            try
            {
                // With no current request, HttpContext.Current is null and the resulting
                // NullReferenceException lands in the catch, so yuan is returned. That catch also
                // covers any exception raised while the form is read.
                var temp = HttpContext.Current.Request.Form[key];
                if (temp == null)
                {
                    value = yuan;
                }
                else
                {
                    // Only a present value is trimmed, and yuan is returned exactly as passed.
                    // This lets Get(key, null) in the typed string variants below tell an absent
                    // field from an empty one.
                    value = (temp == null ? "" : temp.ToString()).Trim();
                }
            }
            catch
            {
                value = yuan;
            }
            return value;
        }
        /// <summary>
        /// 获取Post参数/如果为NULL则返回NULL
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetDecimal(string key)
        {
            var value = Get(key, null);
            if (value != null)
            {
                try
                {
                    // Parsing and re-formatting normalize the text with the current culture. "
                    // 1.50 " arrives trimmed and stays "1.50", while "1e3" or an empty field fails
                    // decimal.Parse and yields null.
                    value = decimal.Parse(value).ToString();
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static decimal GetDecimal(string key, decimal yuan)
        {
            try
            {
                // An absent field becomes yuan.ToString() and is parsed back, so it returns yuan.
                // Text that does not parse also returns yuan.
                return decimal.Parse(Get(key, yuan.ToString()));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获取Post参数/如果为NULL则返回NULL
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetInt(string key)
        {
            var value = Get(key, null);
            if (value != null)
            {
                try
                {
                    // "007" becomes "7". "1.0", or a number beyond the int range, fails int.Parse
                    // and yields null.
                    value = int.Parse(value).ToString();
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static int GetInt(string key, int yuan)
        {
            try
            {
                // A value such as "3000000000" overflows int and falls back to yuan, as does an
                // absent or empty field.
                return int.Parse(Get(key, yuan.ToString()));
            }
            catch
            {
                return yuan;
            }
        }
        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sp"></param>
        /// <returns></returns>
        public static List<long> GetLongList(string key, char sp)
        {
            var value = Get(key, "");

            // An absent field is passed on as an empty string; splitting and conversion are left
            // to StringHelper.GetLongList.
            return StringHelper.GetLongList(value, sp);
        }
        /// <summary>
        /// 获取Post参数（逗号分隔）
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static List<long> GetLongList(string key)
        {
            // Uses a comma as the separator, so "1,2,3" is split at each comma.
            return GetLongList(key, ',');
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sp"></param>
        /// <returns></returns>
        public static List<int> GetIntList(string key, char sp)
        {
            var value = Get(key, "");

            // Same path as GetLongList, with the text handed to StringHelper.GetIntList.
            return StringHelper.GetIntList(value, sp);
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetLong(string key)
        {
            var value = Get(key, null);
            if (value != null)
            {
                try
                {
                    // long.Parse accepts the full long range, so "3000000000" comes back here even
                    // though GetInt rejects it, and leading zeros are dropped.
                    value = long.Parse(value).ToString();
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static long GetLong(string key, long yuan)
        {
            try
            {
                return long.Parse(Get(key, yuan.ToString()));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetBool(string key)
        {
            var value = Get(key, null);
            if (value != null)
            {
                try
                {
                    // bool.Parse accepts "true" or "FALSE" in any case and the result is "True" or
                    // "False". "1", "yes" or an empty field yield null.
                    value = bool.Parse(value).ToString();
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static bool GetBool(string key, bool yuan)
        {
            try
            {
                // The default is routed through yuan.ToString(), which bool.Parse reads back, so
                // an absent field returns yuan unchanged.
                return bool.Parse(Get(key, yuan.ToString()));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="compare"></param>
        /// <returns></returns>
        public static bool GetBool(string key, string compare)
        {
            // Compares case-insensitively by default.
            return GetBool(key, compare, true);
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="compare"></param>
        /// <param name="IgnoreCase">忽略大小写</param>
        /// <returns></returns>
        public static bool GetBool(string key, string compare, bool IgnoreCase)
        {
            // Get(key) returns "" for an absent field and never null. So compare "" matches a
            // missing field, and a null compare never matches. With IgnoreCase, "YES" matches
            // "yes" because both sides are lowered with the current culture.
            string value = Get(key);
            if (IgnoreCase)
            {
                if (value != null)
                    value = value.ToLower();
                if (compare != null)
                    compare = compare.ToLower();
            }

            if (value == compare)
                return true;

            return false;
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetDateTime(string key)
        {
            var value = Get(key, null);
            if (value != null)
            {
                try
                {
                    // The parsed value is re-formatted with the current culture's default pattern,
                    // so the string can differ from what was posted.
                    value = DateTime.Parse(value).ToString();
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static DateTime GetDateTime(string key, DateTime yuan)
        {
            try
            {
                // Unlike the other typed overloads, this passes no default to Get. An absent field
                // arrives as "", fails DateTime.Parse and returns yuan.
                return DateTime.Parse(Get(key));
            }
            catch
            {
                return yuan;
            }
        }
        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <returns></returns>
        public static string GetToJson()
        {
            return GetToJson(HttpContext.Current);
        }
        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetToJson(HttpContext context)
        {
            var dic = new Dictionary<string, string>();
            if (context != null && context.Request.Form != null && context.Request.Form.Keys != null)
            {
                // A null key is skipped because key.ToString() would throw. Form[...] joins
                // repeated values with commas, so each name appears once in the JSON object. A
                // null context or an empty form serializes as "{}".
                foreach (var key in context.Request.Form.Keys)
                {
                    if (key == null)
                        continue;
                    if (dic.ContainsKey(key.ToString()))
                    {
                        dic[key.ToString()] = context.Request.Form[key.ToString()];
                    }
                    else
                    {
                        dic.Add(key.ToString(), context.Request.Form[key.ToString()]);
                    }
                }
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(dic);
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static T GetEnum<T>(string key, T yuan)
            where T : struct, IComparable, IFormattable, IConvertible
        {
            var value = Get(key);

            var result = yuan;
            try
            {
                object T_result = null;
                try
                {
                    // A numeric value is tried first. The boxed int unboxes to T at the cast below
                    // when T is an int-based enum, so "3" yields (T)3 even if no member has that
                    // value. For an enum with another underlying type the unbox throws and yuan is
                    // returned.
                    T_result = int.Parse(value);
                }
                catch
                {
                    // Otherwise the text is matched to a member name ignoring case, so "red" and
                    // "Red" give the same member. An absent field arrives as "", fails both parses
                    // and returns yuan.
                    T_result = (T)System.Enum.Parse(typeof(T), value, true);
                }

                result = (T)T_result;
            }
            catch
            {
                result = yuan;
            }

            return result;
        }

        /// <summary>
        /// 获取Post参数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static T GetEnum2<T>(string key, T yuan)
        {
            var value = Get(key);

            var result = yuan;
            try
            {
                object T_result = null;
                try
                {
                    T_result = int.Parse(value);
                }
                catch
                {
                    // T has no compile-time constraint. A type that is not an enum makes
                    // Enum.Parse throw, and a failed unboxing throws at the cast; both end in
                    // yuan.
                    T_result = System.Enum.Parse(typeof(T), value, true);
                }

                result = (T)T_result;
            }
            catch
            {
                result = yuan;
            }
            return result;
        }

        /// <summary>
        /// 获取Post参数
        /// 排序
        /// </summary>
        /// <returns></returns>
        public static MyDictionary<string, object> GetMyDictionary(HttpContext context)
        {
            var dictionary = new MyDictionary<string, object>();
            if (context != null && context.Request.Form.Keys != null)
            {
                foreach (var key in context.Request.Form.Keys)
                {
                    if (key == null)
                        continue;
                    // Keys are converted with ToString only after the null check.
                    // Lanravia_AddOrCover overwrites a repeated name instead of throwing.
                    dictionary.Lanravia_AddOrCover(key.ToString(), context.Request.Form[key.ToString()]);
                }
            }

            // Returns a new dictionary in ordinal key order. A null context gives an empty one.
            return dictionary.SortAscii();
        }

        /// <summary>
        /// 获取Post参数
        /// 排序
        /// </summary>
        /// <returns></returns>
        public static MyDictionary<string, string> GetMyDictionaryString(HttpContext context)
        {
            var dictionary = new MyDictionary<string, string>();
            if (context != null && context.Request.Form.Keys != null)
            {
                foreach (var key in context.Request.Form.Keys)
                {
                    if (key == null)
                        continue;
                    // Same as GetMyDictionary, but the values are typed as string.
                    dictionary.Lanravia_AddOrCover(key.ToString(), context.Request.Form[key.ToString()]);
                }
            }

            return dictionary.SortAscii();
        }

        /// <summary>
        /// 获取Post消息的Body
        /// </summary>
        /// <param name="context"></param>
        /// <param name="encoder"></param>
        /// <returns></returns>
        public static string GetPostBodyString(HttpContext context, Encoding encoder)
        {
            // The body text is cached in context.Items, which lives for one request, so later
            // calls in the same request skip the stream. An empty or whitespace-only body is not
            // treated as cached and is read again on each call.
            string s = context.Items["ResettableStream"] as string;
            if (string.IsNullOrWhiteSpace(s))
            {
                StringBuilder result = new StringBuilder();
                context.Request.InputStream.Position = 0; //Be sure to reset the stream to position if it has already been read
                // A null encoder falls back to UTF-8.
                using (System.IO.StreamReader reader = new System.IO.StreamReader(context.Request.InputStream, encoder ?? Encoding.UTF8))
                {
                    result.Append(reader.ReadToEnd());
                }
                context.Request.InputStream.Position = 0; //Be a nice kiwi and leave the stream in position as it was read.
                s = result.ToString();
                // Once stored, this text is returned by every later call in the request regardless
                // of the encoder argument.
                context.Items["ResettableStream"] = s;
            }

            return s;
        }
    }

    /// <summary>
    /// 处理 Request 请求参数
    /// </summary>
    public class RequestHelper
    {
        /// <summary>
        /// 获取 参数
        /// 排序
        /// </summary>
        /// <returns></returns>
        public static MyDictionary<string, object> GetMyDictionary(HttpContext context)
        {
            var dictionary = new MyDictionary<string, object>();
            // A null context falls back to the current request. If there is none, an empty
            // dictionary is returned.
            if (context == null)
                context = HttpContext.Current;

            if (context != null)
            {
                if (context.Request.QueryString != null)
                {
                    foreach (var key in context.Request.QueryString.AllKeys)
                    {
                        if (key == null)
                            continue;
                        // Query-string values are copied first and form values second, so a name
                        // present in both ends up with the form value. For example, ?id=1 with a
                        // posted id=2 gives "2".
                        dictionary[key] = context.Request.QueryString[key];
                    }
                }

                if (context.Request.Form != null)
                {
                    foreach (var key in context.Request.Form.AllKeys)
                    {
                        if (key == null)
                            continue;
                        dictionary[key] = context.Request.Form[key];
                    }
                }
            }

            // SortAscii returns a new dictionary in ordinal key order, ready for ToUrl.
            return dictionary.SortAscii();
        }

        /// <summary>
        /// 获取 参数
        /// 排序
        /// </summary>
        /// <returns></returns>
        public static MyDictionary<string, string> GetMyDictionaryString(HttpContext context)
        {
            var dictionary = new MyDictionary<string, string>();
            if (context == null)
                context = HttpContext.Current;

            if (context != null)
            {
                if (context.Request.QueryString != null)
                {
                    foreach (var key in context.Request.QueryString.AllKeys)
                    {
                        if (key == null)
                            continue;
                        // Same merge as GetMyDictionary, with string values; for a shared name the
                        // form value wins over the query string.
                        dictionary[key] = context.Request.QueryString[key];
                    }
                }

                if (context.Request.Form != null)
                {
                    foreach (var key in context.Request.Form.AllKeys)
                    {
                        if (key == null)
                            continue;
                        dictionary[key] = context.Request.Form[key];
                    }
                }
            }

            return dictionary.SortAscii();
        }

        /// <summary>
        /// 获取请求参数
        /// </summary>
        /// <returns></returns>
        public static string Get()
        {
            if (HttpContext.Current != null)
            {
                var dictionary = new Dictionary<string, object>();
                if (HttpContext.Current.Request.QueryString != null)
                {
                    foreach (var key in HttpContext.Current.Request.QueryString.AllKeys)
                    {
                        if (key == null)
                            continue;
                        dictionary[key] = HttpContext.Current.Request.QueryString[key];
                    }
                }

                if (HttpContext.Current.Request.Form != null)
                {
                    foreach (var key in HttpContext.Current.Request.Form.AllKeys)
                    {
                        if (key == null)
                            continue;
                        dictionary[key] = HttpContext.Current.Request.Form[key];
                    }
                }

                // Same query-then-form merge as GetMyDictionary, without sorting, handed to
                // Lanravia_ToJsonString. The result is null when there is no current request.
                return dictionary.Lanravia_ToJsonString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <returns></returns>
        public static object GetObject(string key)
        {
            if (HttpContext.Current != null)
            {
                // Form is checked before QueryString, matching the merge order above.
                // AllKeys.Contains uses string's default, case-sensitive equality, so key must
                // match a field name's exact casing. A present field with an empty value returns
                // "" rather than null.
                if (HttpContext.Current.Request.Form != null && HttpContext.Current.Request.Form.AllKeys.Contains(key))
                {
                    return HttpContext.Current.Request.Form[key];
                }
                else if (HttpContext.Current.Request.QueryString != null && HttpContext.Current.Request.QueryString.AllKeys.Contains(key))
                {
                    return HttpContext.Current.Request.QueryString[key];
                }
                else
                {
                    return null;
                }

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Get(string key)
        {
            return Get(key, "");
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static string Get(string key, string yuan)
        {
            string value = "";
            var temp = GetObject(key);
            if (temp == null)
            {
                value = yuan;
            }
            else
            {
                // No try block is needed here, because GetObject already returns null outside a
                // request and that maps to yuan.
                value = (temp == null ? "" : temp.ToString()).Trim();
            }
            return value;
        }

        /// <summary>
        /// 获取QueryString/Form参数/如果为NULL则返回NULL
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetDecimal(string key)
        {
            var value = Get(key, null);
            if (value != null)
            {
                try
                {
                    // Same parsing and null-on-failure rules as PostHelper.GetDecimal, but the
                    // value may come from the query string or the form.
                    value = decimal.Parse(value).ToString();
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static decimal GetDecimal(string key, decimal yuan)
        {
            try
            {
                // An absent field returns yuan through its own string form. Unparseable text also
                // returns yuan.
                return decimal.Parse(Get(key, yuan.ToString()));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获取QueryString/Form参数/如果为NULL则返回NULL
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetInt(string key)
        {
            var value = Get(key, null);
            if (value != null)
            {
                try
                {
                    // "007" becomes "7". A fractional or out-of-range value yields null.
                    value = int.Parse(value).ToString();
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static int GetInt(string key, int yuan)
        {
            try
            {
                // Falls back to yuan for absent, empty, fractional or overflowing input.
                return int.Parse(Get(key, yuan.ToString()));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sp"></param>
        /// <returns></returns>
        public static List<long> GetLongList(string key, char sp)
        {
            var value = Get(key, "");

            // An absent key reaches StringHelper.GetLongList as an empty string.
            return StringHelper.GetLongList(value, sp);
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sp"></param>
        /// <returns></returns>
        public static List<int> GetIntList(string key, char sp)
        {
            var value = Get(key, "");

            // Splitting and parsing are left to StringHelper.GetIntList.
            return StringHelper.GetIntList(value, sp);
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetLong(string key)
        {
            var value = Get(key, null);
            if (value != null)
            {
                try
                {
                    // Accepts the full long range and drops leading zeros, so "0042" becomes "42".
                    value = long.Parse(value).ToString();
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static long GetLong(string key, long yuan)
        {
            try
            {
                // yuan survives an absent field by being formatted and parsed back.
                return long.Parse(Get(key, yuan.ToString()));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetBool(string key)
        {
            var value = Get(key, null);
            if (value != null)
            {
                try
                {
                    // Only "true" or "false" in any case will parse, and the result is "True" or
                    // "False"; anything else yields null.
                    value = bool.Parse(value).ToString();
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static bool GetBool(string key, bool yuan)
        {
            try
            {
                // An unparseable value such as "on" returns yuan.
                return bool.Parse(Get(key, yuan.ToString()));
            }
            catch
            {
                return yuan;
            }
        } 

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="compare"></param>
        /// <returns></returns>
        public static bool GetBool(string key, string compare)
        {
            // Ignores case by default, so compare "ON" matches a posted "on".
            return GetBool(key, compare, true);
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="compare"></param>
        /// <param name="IgnoreCase">忽略大小写</param>
        /// <returns></returns>
        public static bool GetBool(string key, string compare, bool IgnoreCase)
        {
            // Get(key) never returns null, so an absent field equals compare "" and never equals a
            // null compare. Lowering uses the current culture.
            string value = Get(key);
            if (IgnoreCase)
            {
                if (value != null)
                    value = value.ToLower();
                if (compare != null)
                    compare = compare.ToLower();
            }

            if (value == compare)
                return true;

            return false;
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetDateTime(string key)
        {
            var value = Get(key, null);
            if (value != null)
            {
                try
                {
                    // The returned text follows the current culture's default format rather than
                    // the posted text.
                    value = DateTime.Parse(value).ToString();
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static DateTime GetDateTime(string key, DateTime yuan)
        {
            try
            {
                // An absent field arrives as "", fails to parse and returns yuan.
                return DateTime.Parse(Get(key));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static T GetEnum<T>(string key, T yuan)
            where T : struct, IComparable, IFormattable, IConvertible
        {
            var value = Get(key);

            var result = yuan;
            try
            {
                object T_result = null;
                try
                {
                    // A numeric value is unboxed into T below. This succeeds for int-based enums
                    // even when the number names no member; other underlying types throw and
                    // return yuan.
                    T_result = int.Parse(value);
                }
                catch
                {
                    // Names are matched ignoring case. An absent field arrives as "", fails both
                    // parses and returns yuan.
                    T_result = (T)System.Enum.Parse(typeof(T), value, true);
                }

                result = (T)T_result;
            }
            catch
            {
                result = yuan;
            }

            return result;
        }

        /// <summary>
        /// 获取QueryString/Form参数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static T GetEnum2<T>(string key, T yuan)
        {
            var value = Get(key);

            var result = yuan;
            try
            {
                object T_result = null;
                try
                {
                    T_result = int.Parse(value);
                }
                catch
                {
                    // T has no constraint, so a non-enum type makes Enum.Parse throw. That
                    // exception is caught like a parse failure, and yuan is returned.
                    T_result = System.Enum.Parse(typeof(T), value, true);
                }

                result = (T)T_result;
            }
            catch
            {
                result = yuan;
            }
            return result;
        }
    }
}
