/*
 * Reads the HTTP request body as a JSON object and offers typed lookups of its top-level keys.
 * GetMyDictionary and GetMyDictionaryString rewind the input stream, read it as text, deserialize
 * it into a MyDictionary and pass the result through SortAscii. The key-based methods go through
 * GetObject and Get(key, yuan), which use HttpContext.Current. Each lookup re-reads and re-parses
 * the whole body, so no state is kept between calls and they can run in any order. The
 * two-argument "short-circuit" overloads fall back to the caller's yuan on a missing or unparsable
 * value, while the one-argument ones return a normalized string or null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;

namespace Lanravia
{
    /// <summary>
    /// 取Http传过来的参数/短路方法
    /// </summary>
    public class RequestStreamReaderHelper
    {
        /// <summary>
        /// 得到公共参数
        /// </summary>
        public static MyDictionary<string, object> GetMyDictionary(HttpContext context)
        {
            // This empty dictionary survives only when context or its input stream is null;
            // otherwise the deserialized body replaces it.
            var md = new MyDictionary<string, object>();
            if (context != null)
            {
                if (context.Request.InputStream != null)
                {
                    // The request's input stream is rewound before reading and left open once the
                    // body has been read.
                    Stream stream = context.Request.InputStream;
                    {
                        if (stream.CanSeek) stream.Position = 0;
                        // UTF-8 is assumed unless a byte-order mark in the body names another
                        // encoding. The 1024 is the reader's buffer size.
                        StreamReader sRed = new StreamReader(stream, Encoding.UTF8, true, 1024, true);
                        string sInput = sRed.ReadToEnd();
                        sRed.Close();
                        var setting = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                        // Values arrive as Json.NET builds them for object: JSON 5 becomes a long,
                        // true becomes a bool, and nested objects or arrays become JTokens.
                        // Callers turn them into text before parsing.
                        md = JsonConvert.DeserializeObject<MyDictionary<string, object>>(sInput, setting);
                    }
                }
            }
            // Runs on every path, the empty-dictionary case included.
            md = md.SortAscii();
            return md;
        }
        /// <summary>
        /// 得到Context参数
        /// </summary>
        public static MyDictionary<string, string> GetMyDictionaryString(HttpContext context)
        {
            var md = new MyDictionary<string, string>();
            if (context != null)
            {
                if (context.Request.InputStream != null)
                {
                    Stream stream = context.Request.InputStream;
                    {
                        if (stream.CanSeek) stream.Position = 0;
                        StreamReader sRed = new StreamReader(stream, Encoding.UTF8, true, 1024, true);
                        string sInput = sRed.ReadToEnd();
                        sRed.Close();
                        var setting = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                        // Values are typed as string here, so a JSON number 5 is stored as "5"
                        // rather than as a long.
                        md = JsonConvert.DeserializeObject<MyDictionary<string, string>>(sInput, setting);
                    }
                }
            }
            md = md.SortAscii();
            return md;
        }

        /// <summary>
        /// 得到全部参数
        /// </summary>
        public static string Get()
        {
            if (HttpContext.Current != null)
            {
                // Outside a request the method returns null, not an empty JSON object.
                return GetMyDictionary(HttpContext.Current).Lanravia_ToJsonString();
            }
            return null;
        }
        public static object GetObject(string key)
        {
            if (HttpContext.Current != null)
            {
                // Every call parses the body again, so reading several keys costs one full read
                // and parse per key.
                var md = GetMyDictionary(HttpContext.Current);
                // A key absent from the body and a key whose stored value is null both reach
                // callers as null.
                if (md.ContainsKey(key))
                {
                    return md[key];
                }
            }
            return null;
        }
        /// <summary>
        /// 得到某个参数
        /// </summary>
        public static string Get(string key)
        {
            // A missing key yields "" here, never null.
            return Get(key,"");
        }
        public static string Get(string key,string yuan)
        {
            var result = "";
            var o = GetObject(key);
            if (o==null)
            {
                result = yuan;
            }
            else
            {
                // Any value is stringified and trimmed. For example, " abc " becomes "abc" and a
                // JSON 12 (a long) becomes "12".
                result = (o+"").Trim();
            }
            return result;
        }

        /// <summary>
        /// 取decimal
        /// </summary>
        public static string GetDecimal(string key)
        {
            // The null default lets a missing key stay null instead of being parsed.
            var re = Get(key, null);
            if (re != null)
            {
                try
                {
                    // Parsing uses the current culture and re-formats the number. For example,
                    // "12.50" comes back as "12.50" because decimal keeps its scale, and "abc"
                    // gives null.
                    re = decimal.Parse(re) + "";
                }
                catch
                {
                    re = null;
                }
            }
            return re;
        }
        /// <summary>
        /// 短路取参
        /// </summary>
        public static decimal GetDecimal(string key, decimal yuan)
        {
            try
            {
                // For a missing key, yuan is formatted and parsed back, so the result is yuan. A
                // key sent as "" or as text fails to parse and also yields yuan.
                return decimal.Parse(Get(key, yuan + ""));
            }
            catch
            {
                return yuan;
            }
        }
        /// <summary>
        /// 取int
        /// </summary>
        public static string GetInt(string key)
        {
            var re = Get(key, null);
            if (re != null)
            {
                try
                {
                    // The value is normalized through int. For example, "007" becomes "7", while
                    // "4.5" or a value beyond int range gives null.
                    re = int.Parse(re) + "";
                }
                catch
                {
                    re = null;
                }
            }
            return re;
        }
        /// <summary>
        /// 短路取参
        /// </summary>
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
        /// 取得长整形的集合
        /// </summary>
        public static List<long> GetLongList(string key, char sp)
        {
            // A missing key hands "" to the GetLongList extension.
            return Get(key, "").GetLongList(sp);
        }
        /// <summary>
        /// 取得整形的集合
        /// </summary>
        public static List<int> GetIntList(string key, char sp)
        {
            return Get(key, "").GetIntList(sp);
        }
        /// <summary>
        /// 取long
        /// </summary>
        public static string GetLong(string key)
        {
            var re = Get(key, null);
            if (re != null)
            {
                try
                {
                    re = long.Parse(re) + "";
                }
                catch
                {
                    re = null;
                }
            }
            return re;
        }
        /// <summary>
        /// 短路取参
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
        /// 取bool
        /// </summary>
        public static string GetBool(string key)
        {
            var re = Get(key, null);
            if (re != null)
            {
                try
                {
                    // A JSON true arrives as a bool and stringifies to "True", which bool.Parse
                    // accepts. "1" or "yes" give null.
                    re = bool.Parse(re) + "";
                }
                catch
                {
                    re = null;
                }
            }
            return re;
        }
        /// <summary>
        /// 短路取参
        /// </summary>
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
        /// 取bool
        /// </summary>
        public static bool GetBool(string key, string compare)
        {
            return GetBool(key, compare, true);
        }
        /// <summary>
        /// 取bool
        /// </summary>
        public static bool GetBool(string key, string compare, bool IgnoreCase)
        {
            // re is never null here because Get(key) defaults to "". A missing key therefore
            // matches only when compare is "".
            var re = Get(key);
            if (IgnoreCase)
            {
                if (re != null)
                {
                    re = re.ToLower();
                }
                if (compare != null)
                {
                    compare = compare.ToLower();
                }
            }
            // With IgnoreCase on, a body value "YES" and compare "yes" give true.
            return re == compare ? true : false;
        }
        /// <summary>
        /// 取时间
        /// </summary>
        public static string GetDateTime(string key)
        {
            var re = Get(key, null);
            if (re != null)
            {
                try
                {
                    // The result is re-formatted with the current culture's default date format,
                    // so the output text can differ from what was sent.
                    re = DateTime.Parse(re) + "";
                }
                catch
                {
                    re = null;
                }
            }
            return re;
        }
        /// <summary>
        /// 短路取参
        /// </summary>
        public static DateTime GetDateTime(string key, DateTime yuan)
        {
            try
            {
                // Unlike the sibling overloads, yuan is not passed through text. A missing key
                // yields "", which fails to parse, so yuan is returned directly.
                return DateTime.Parse(Get(key));
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 短路取泛型
        /// </summary>
        public static T GetEnum<T>(string key, T yuan) where T : struct, IComparable, IFormattable, IConvertible
        {
            var re = Get(key);
            var val = yuan;
            try
            {
                object o = null;
                try
                {
                    // A numeric string is tried first, so "2" selects the member with value 2 even
                    // if no member is defined with that value.
                    o = int.Parse(re);
                }
                catch
                {
                    // Member names match case-insensitively, so "red" finds Red.
                    o = System.Enum.Parse(typeof(T), re, true);
                }
                // Unboxing the int works only when T is int or an enum with an int underlying
                // type. Otherwise the cast throws and yuan is returned.
                val = (T)o;
            }
            catch
            {
                val = yuan;
            }
            return val;
        }

    }
}
