/*
 * Reads values from the current request's query string and converts them to strings, numbers,
 * booleans, dates, enums, JSON text or sorted dictionaries. Most single-key readers go through
 * Get(key, yuan), which trims a present value and returns the caller's fallback for an absent key.
 * Each type has two forms. The string form returns null when the key is missing or its text does
 * not parse. The typed form returns the supplied yuan in both cases. The JSON and dictionary
 * builders walk every query key of the context they are given instead of reading one key.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Lanravia
{
    public class GetHelper
    {

        /// <summary>
        /// Returns null when there is no current HTTP context; otherwise the whole query collection
        /// goes through the Lanravia_ToJsonString extension.
        /// </summary>
        public static string GetGet()
        {
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.QueryString.Lanravia_ToJsonString();
            }
            return null;
        }

        /// <summary>
        /// Unlike Get, the value is returned raw and untrimmed, or null when the key is absent or
        /// there is no context.
        /// </summary>
        public static object GetObject(string key)
        {
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.QueryString[key];
            }
            return null;
        }

        public static string Get(string key)
        {
            return Get(key, "");
        }

        /// <summary>
        /// A missing key yields yuan unchanged, while a present key yields its trimmed text, so
        /// "?a=" returns "" rather than yuan and "?page= 3 " returns "3".
        /// </summary>
        public static string Get(string key, string yuan)
        {
            string value = "";
            var obj = HttpContext.Current.Request.QueryString[key];

            if (obj == null)
            {
                value = yuan;
            }
            else
            {
                value = obj?.ToString()?.Trim() ?? "";
            }

            return value;
        }


        /// <summary>
        /// 获取数字
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static string GetDecimal(string key)
        {
            // The null fallback lets a missing key be told apart; a parsed value is re-rendered in
            // the current culture, so " 1.50" becomes "1.50" and "abc" becomes null.
            string result = Get(key, null);

            if(result!=null)
            {
                try
                {
                    result = decimal.Parse(result) + "";
                }
                catch
                {
                    result = null;
                }


            }
            return result;
        }
        /// <summary>
        /// When the key is missing, the fallback is rendered to text and parsed back, so both the
        /// missing and the unparsable cases end at yuan; for yuan 5 and "?price=x" the result is 5.
        /// </summary>
        public static decimal GetDecimal(string key, decimal yuan)
        {
            try
            {
                return decimal.Parse(Get(key, yuan + ""));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 获取数字
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static string GetInt(string key)
        {
            // Overflow is caught like any parse failure: "007" gives "7", while "3.5" or
            // "99999999999" gives null.
            string result = Get(key, null);

            if (result != null)
            {
                try
                {
                    result = int.Parse(result) + "";
                }
                catch
                {
                    result = null;
                }


            }
            return result;
        }
        public static int GetInt(string key, int yuan)
        {
            try
            {
                return int.Parse(Get(key, yuan + ""));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// A missing key is passed on as an empty string, leaving splitting and conversion to
        /// StringHelper.
        /// </summary>
        public static List<long> GetLongList(string key, char sp)
        {
            return StringHelper.GetLongList(Get(key, ""), sp);
        }
        public static List<int> GetIntList(string key, char sp)
        {
            return StringHelper.GetIntList(Get(key, ""), sp);
        }
        /// <summary>
        /// 获取数字
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static string GetLong(string key)
        {
            string result = Get(key, null);

            if (result != null)
            {
                try
                {
                    result = long.Parse(result) + "";
                }
                catch
                {
                    result = null;
                }


            }
            return result;
        }
        public static long GetLong(string key, long yuan)
        {
            try
            {
                return long.Parse(Get(key, yuan + ""));
            }
            catch
            {
                return yuan;
            }
        }


        /// <summary>
        /// 获取数字
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static string GetBool(string key)
        {
            // bool.Parse accepts only true or false in any letter case, and the value is
            // re-rendered as "True" or "False"; "1" or "yes" gives null.
            string result = Get(key, null);
            if (result != null)
            {
                try
                {
                    result = bool.Parse(result) + "";
                }
                catch
                {
                    result = null;
                }
            }
            return result;
        }
        public static bool GetBool(string key, bool yuan)
        {
            try
            {
                return bool.Parse(Get(key, yuan + ""));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 是否为该值（忽略大小写）
        /// </summary>
        /// <param name="key"></param>
        /// <param name="compere"></param>
        /// <returns></returns>
        public static bool GetBool(string key, string compare)
        {
            return GetBool(key, compare, true);
        }
        /// <summary>
        /// Get(key) turns a missing key into "", so value is never null here and a null compare
        /// never matches. With IgnoreCase both sides are lowered in the current culture:
        /// "?mode=Edit" matches "edit", but not when IgnoreCase is false.
        /// </summary>
        public static bool GetBool(string key, string compare, bool IgnoreCase)
        {
            var value = Get(key);
            if(IgnoreCase)
            {
                if(value!=null)
                {
                    value = value.ToLower();
                }
                if (compare != null)
                {
                    compare = compare.ToLower();
                }
            }
            if (value == compare)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 获取时间
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static string GetDateTime(string key)
        {
            // Unlike the numeric readers, the parsed value is discarded and the trimmed original
            // text is returned once it parses, so its format is whatever the client sent.
            string result = Get(key, null);
            if (result != null)
            {
                try
                {
                    DateTime.Parse(result);
                }
                catch
                {
                    result = null;
                }
            }
            return result;
        }
        /// <summary>
        /// Get(key) gives "" for a missing key, which DateTime.Parse rejects, so a missing or
        /// unreadable value returns yuan.
        /// </summary>
        public static DateTime GetDateTime(string key, DateTime yuan)
        {
            try
            {
                return DateTime.Parse(Get(key));
            }
            catch
            {
                return yuan;
            }
        }

        

        /// <summary>
        /// 获取所有参数键值对转为Json格式
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetToJson()
        {
            return GetToJson(HttpContext.Current);
        }

        /// <summary>
        /// 获取所有参数键值对转为Json格式
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetToJson(HttpContext context)
        {
            // Serializes every query key with Json.NET, and a null context yields "{}". Null keys
            // are skipped because Dictionary cannot hold them. QueryString[k] joins repeated
            // values with commas, so "?a=1&a=2" stores "1,2".
            Dictionary<string, string> valuePair = new Dictionary<string, string>();
            if (context != null)
            {
                if (context.Request.QueryString.Keys != null)
                {
                    foreach (string k in context.Request.QueryString.Keys)
                    {
                        if (k == null)
                        {
                            continue;
                        }
                        if (valuePair.ContainsKey(k))
                        {
                            valuePair[k] = context.Request.QueryString[k];
                        }
                        else
                        {
                            valuePair.Add(k, context.Request.QueryString[k]);
                        }
                    }
                }
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(valuePair);
        }

        /// <summary>
        /// Numeric text is tried first. "2" is boxed as int and unboxed to T, which succeeds when
        /// T's underlying type is int and does not check that 2 is a declared member. Other text is
        /// parsed as a member name, ignoring case. Any failure, including a missing key read as "",
        /// returns yuan.
        /// </summary>
        public static T GetEnum<T>(string key, T yuan)
            where T : struct, IConvertible,IComparable, IFormattable
        {
            var get = Get(key);

            T result = yuan;

            try
            {
                object em = null;
                try
                {
                    em = int.Parse(get);
                }
                catch
                {
                    em = System.Enum.Parse(typeof(T), get, true);
                }
                result = (T)em;
            }
            catch
            {
                result = yuan;
            }
            return result;
        }

        /// <summary>
        /// Same steps as GetEnum without constraints. For a non-enum T, Enum.Parse throws, so only
        /// integer text whose boxed int casts to T avoids the fallback.
        /// </summary>
        public static T GetEnum2<T>(string key, T yuan)
        {
            var get = Get(key);

            T result = yuan;

            try
            {
                object em = null;
                try
                {
                    em = int.Parse(get);
                }
                catch
                {
                    em = System.Enum.Parse(typeof(T), get, true);
                }
                result = (T)em;
            }
            catch
            {
                result = yuan;
            }
            return result;
        }

        /// <summary>
        /// 获取参数并作为MyDitionary<string,object>类型返回
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static MyDictionary<string, object> GetMyDictionary(HttpContext context)
        {
            // Each non-null key and its value go to Lanravia_AddOrCover, and the result of
            // SortAscii is returned rather than the dictionary as filled.
            MyDictionary<string, object> vl = new MyDictionary<string, object>();
            if (context != null)
            {
                if (context.Request.QueryString.Keys != null)
                {
                    foreach (string k in context.Request.QueryString.Keys)
                    {
                        if (k == null)
                        {
                            continue;
                        }
                        vl.Lanravia_AddOrCover(k, context.Request.QueryString[k]);
                    }
                }
            }

            return vl.SortAscii();
        }

        /// <summary>
        /// 获取参数并作为MyDitionary<string,string>类型返回
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static MyDictionary<string, string> GetMyDictionaryString(HttpContext context)
        {
            // Same as GetMyDictionary, but with string values.
            MyDictionary<string, string> vl = new MyDictionary<string, string>();
            if (context != null)
            {
                if (context.Request.QueryString.Keys != null)
                {
                    foreach (string k in context.Request.QueryString.Keys)
                    {
                        if (k == null)
                        {
                            continue;
                        }
                        vl.Lanravia_AddOrCover(k, context.Request.QueryString[k]);
                    }
                }
            }

            return vl.SortAscii();
        }
    }
}
