/*
 * Reads values from the current request's headers and converts them to numbers, booleans, dates,
 * enums, JSON text or a sorted dictionary, matching the query-string reader method for method.
 * Every typed reader goes through Get(key, yuan), which checks for a current context and returns
 * header text untrimmed. The string forms return null when the header is absent or unparsable, and
 * the typed forms return the caller's yuan instead. The JSON and dictionary builders enumerate
 * every header of the context passed in.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Lanravia
{
    public class HeaderHelper
    {

        /// <summary>
        /// Returns null outside a request; otherwise all headers go through the
        /// Lanravia_ToJsonString extension.
        /// </summary>
        public static string Get()
        {

            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.Headers.Lanravia_ToJsonString();
            }
            return null;
        }
        public static string Get(string key)
        {
            return Get(key, "");
        }

        /// <summary>
        /// Falls back to yuan both when there is no current context and when the header is absent.
        /// A present header is returned exactly as stored, with no trimming. Repeated headers
        /// arrive joined by commas through the collection's indexer.
        /// </summary>
        public static string Get(string key, string yuan)
        {
            if (HttpContext.Current != null)
            {
                if (HttpContext.Current.Request.Headers[key] != null)
                {
                    return HttpContext.Current.Request.Headers[key];
                }
                else
                {
                    return yuan;
                }
            }
            else
            {
                return yuan;
            }
        }

        #region 解析
        /// <summary>
        /// 获取数字
        /// </summary>
        /// <param name="key"></param>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static string GetDecimal(string key)
        {
            // The null fallback keeps a missing header distinguishable. decimal.Parse tolerates
            // surrounding spaces by default, so " 12.0" becomes "12.0".
            string result = Get(key, null);

            if (result != null)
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
        /// When the header is absent, the fallback round-trips through text; an unparsable header
        /// also ends at yuan.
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
            // "007" gives "7"; fractional or out-of-range text gives null because overflow is
            // caught like any other parse failure.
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
        /// <summary>
        /// Same round-trip pattern as GetInt, within the long range.
        /// </summary>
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
            // Accepts true or false in any case and re-renders it as "True" or "False"; anything
            // else gives null.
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
        /// A missing header reads as "", never null, so a null compare never matches. With
        /// IgnoreCase both sides are lowered in the current culture before the ordinal ==
        /// comparison.
        /// </summary>
        public static bool GetBool(string key, string compare, bool IgnoreCase)
        {
            var value = Get(key);
            if (IgnoreCase)
            {
                if (value != null)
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
            // Unlike the query-string version, the text is normalized by re-rendering the parsed
            // DateTime in the current culture's default format, so two spellings of the same
            // moment give the same string.
            string result = Get(key, null);
            if (result != null)
            {
                try
                {
                    result = DateTime.Parse(result) + "";
                }
                catch
                {
                    result = null;
                }
            }
            return result;
        }
        /// <summary>
        /// A missing header reads as "", which fails to parse and yields yuan.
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
        /// An integer is tried first and unboxed to T. This works when T is backed by int and also
        /// accepts values outside the declared members, e.g. "99". Other text is parsed as a member
        /// name, ignoring case, and any failure returns yuan.
        /// </summary>
        public static T GetEnum<T>(string key, T yuan)
            where T : struct, IConvertible, IComparable, IFormattable
        {
            var value = Get(key);

            T result = yuan;

            try
            {
                object em = null;
                try
                {
                    em = int.Parse(value);
                }
                catch
                {
                    em = System.Enum.Parse(typeof(T), value, true);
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
        /// Same as GetEnum without constraints. For a non-enum T, Enum.Parse throws, so only
        /// integer text whose boxed int casts to T avoids the fallback.
        /// </summary>
        public static T GetEnum2<T>(string key, T yuan)
        {
            var value = Get(key);

            T result = yuan;

            try
            {
                object em = null;
                try
                {
                    em = int.Parse(value);
                }
                catch
                {
                    em = System.Enum.Parse(typeof(T), value, true);
                }
                result = (T)em;
            }
            catch
            {
                result = yuan;
            }

            return result;


        }

        #endregion
        #region 获取Json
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
            // Copies every header into a string dictionary and serializes it, and a null context
            // gives "{}". The overwrite branch keeps the last value if a name is enumerated twice.
            Dictionary<string, string> valuePair = new Dictionary<string, string>();
            if (context != null)
            {
                if (context.Request.Headers.Keys != null)
                {
                    foreach (string k in context.Request.Headers.Keys)
                    {
                        if (valuePair.ContainsKey(k))
                        {
                            valuePair[k] = context.Request.Headers[k];
                        }
                        else
                        {
                            valuePair.Add(k, context.Request.Headers[k]);
                        }
                    }
                }
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(valuePair);
        }

        #endregion

        /// <summary>
        /// 获取参数并作为MyDitionary<string,object>类型返回
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static MyDictionary<string, object> GetMyDictionary(HttpContext context)
        {
            // Each header goes to Lanravia_AddOrCover, and the result of SortAscii is returned.
            MyDictionary<string, object> vl = new MyDictionary<string, object>();
            if (context != null)
            {
                if (context.Request.Headers.Keys != null)
                {
                    foreach (string k in context.Request.Headers.Keys)
                    {
                        vl.Lanravia_AddOrCover(k, context.Request.Headers[k]);
                    }
                }
            }

            return vl.SortAscii();
        }
    }
}
