/*
 * Applies the same trim-and-parse conversions as the request helper to a string or object the
 * caller already holds, with nothing read from the request. Each method is independent and
 * stateless. Overloads that take yuan return it when parsing throws, and the one-argument string
 * overloads return a normalized string or null. The GetEnum family first tries the text as an int
 * and then as an enum member name, and the object and Type overloads also handle non-enum targets
 * by casting or converting.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// 判断的帮助类
    /// </summary>
    public class SetHelper
    {
        public static string Get(string value)
        {
            return Get(value, "");
        }
        public static string Get(string value, string yuan)
        {
            // Unlike the request helper's Get, only null falls back to yuan. "" stays "", and " x
            // " becomes "x".
            var result = "";
            if (value == null)
            {
                result = yuan;
            }
            else
            {
                result = value.Trim();
            }
            return result;
        }

        /// <summary>
        /// 取decimal
        /// </summary>
        public static string GetDecimal(string value)
        {
            if (value != null)
            {
                try
                {
                    // Parsing uses the current culture. For example, "3.0" stays "3.0" and "abc"
                    // becomes null.
                    value = decimal.Parse(value) + "";
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }
        /// <summary>
        /// 短路取参
        /// </summary>
        public static decimal GetDecimal(string value, decimal yuan)
        {
            try
            {
                return decimal.Parse(value);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// Passing null as yuan turns a bad or missing value into null instead of a number.
        /// </summary>
        public static decimal? GetDecimal(string value, decimal? yuan)
        {
            try
            {
                return decimal.Parse(value);
            }
            catch
            {
                return yuan;
            }
        }

        /// <summary>
        /// 取int
        /// </summary>
        public static string GetInt(string value)
        {
            if (value != null)
            {
                try
                {
                    // For example, "007" becomes "7", and "1e3" or an out-of-range value becomes
                    // null.
                    value = int.Parse(value) + "";
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }
        /// <summary>
        /// 短路取参
        /// </summary>
        public static int GetInt(string value, int yuan)
        {
            try
            {
                return int.Parse(value);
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
            // key here is the raw text to split, not a lookup name.
            return key.GetLongList(sp);
        }
        /// <summary>
        /// 取得整形的集合
        /// </summary>
        public static List<int> GetIntList(string key, char sp)
        {
            return key.GetIntList(sp);
        }
        /// <summary>
        /// 取long
        /// </summary>
        public static string GetLongString(string value)
        {
            if (value != null)
            {
                try
                {
                    value = long.Parse(value) + "";
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }
        /// <summary>
        /// 短路取参
        /// </summary>
        public static long GetLong(string value, long yuan)
        {
            try
            {
                return long.Parse(value);
            }
            catch
            {
                return yuan;
            }
        }
        public static long? GetLong(string value)
        {
            try
            {
                // A null, empty or non-numeric value returns null.
                return long.Parse(value);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 取bool
        /// </summary>
        public static string GetBool(string value)
        {
            if (value != null)
            {
                try
                {
                    // bool.Parse ignores case, so "TRUE" becomes "True", while "1" becomes null.
                    value = bool.Parse(value) + "";
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }
        /// <summary>
        /// 短路取参
        /// </summary>
        public static bool GetBool(string value, bool yuan)
        {
            try
            {
                return bool.Parse(value);
            }
            catch
            {
                return yuan;
            }
        }
        /// <summary>
        /// 取bool
        /// </summary>
        public static bool GetBool(string value, string compare)
        {
            return GetBool(value, compare, true);
        }
        /// <summary>
        /// 取bool
        /// </summary>
        public static bool GetBool(string value, string compare, bool IgnoreCase)
        {
            // Here the value may be null, so a null value and a null compare count as equal and
            // return true.
            var re = value;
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
            return re == compare ? true : false;
        }
        /// <summary>
        /// 取时间
        /// </summary>
        public static string GetDateTime(string value)
        {
            if (value != null)
            {
                try
                {
                    // The result is re-formatted with the current culture's default date format.
                    value = DateTime.Parse(value) + "";
                }
                catch
                {
                    value = null;
                }
            }
            return value;
        }
        /// <summary>
        /// 短路取参
        /// </summary>
        public static DateTime GetDateTime(string value, DateTime yuan)
        {
            try
            {
                return DateTime.Parse(value);
            }
            catch
            {
                return yuan;
            }
        }

        public static DateTime? GetDateTime(string value, DateTime? yuan)
        {
            try
            {
                // With yuan null, unparsable or null input yields null.
                return DateTime.Parse(value);
            }
            catch
            {
                return yuan;
            }
        }


        /// <summary>
        /// 短路取泛型
        /// </summary>
        public static T GetEnum<T>(string value, T yuan) where T : struct, IComparable, IFormattable, IConvertible
        {
            // A non-enum T skips all parsing and returns yuan unchanged.
            if (typeof(T).IsEnum)
            {
                // A null value becomes "", which neither parse accepts, so yuan is returned.
                var re = (value ?? "").Trim();
                var val = yuan;
                try
                {
                    object o = null;
                    try
                    {
                        o = int.Parse(re);
                    }
                    catch
                    {
                        o = System.Enum.Parse(typeof(T), re, true);
                    }
                    // Unboxing the parsed int succeeds only for enums whose underlying type is
                    // int. For other enums it throws and yuan is kept.
                    val = (T)o;
                }
                catch
                {
                    val = yuan;
                }
                return val;
            }
            else
            {
                return yuan;
            }
        }

        /// <summary>
        /// 短路取泛型
        /// </summary>
        public static T GetEnum<T>(object value, T yuan) where T : struct, IComparable, IFormattable, IConvertible
        {
            var val = yuan;
            if (typeof(T).IsEnum)
            {
                // Concatenating with "" makes a null value "" and turns a boxed enum into its
                // member name.
                var re = (value + "").Trim();


                try
                {
                    object o = null;
                    try
                    {
                        o = int.Parse(re);
                    }
                    catch
                    {
                        o = System.Enum.Parse(typeof(T), re, true);
                    }
                    val = (T)o;
                }
                catch
                {
                    val = yuan;
                }
            }
            else
            {
                try
                {
                    // The unboxing cast needs value to be a boxed T exactly. For example, a boxed
                    // long for T = int throws and yields yuan, and so does null.
                    val = (T)value;
                }
                catch
                {
                    val = yuan;
                }
            }

            return val;
        }
        /// <summary>
        /// 短路取泛型
        /// </summary>
        public static object GetEnum(Type t, object value)
        {

            object val = null;
            if (t != null && t.IsEnum)
            {
                try
                {
                    // Whenever int.Parse or ChangeType throws, the text falls through to
                    // Enum.Parse. That method accepts names case-insensitively and numeric
                    // strings.
                    val = Convert.ChangeType(int.Parse(value + ""), t);
                }
                catch
                {
                    // This call sits outside any try, so an unknown name throws to the caller
                    // instead of returning null.
                    val = System.Enum.Parse(t, value + "", true);
                }
            }
            else
            {
                try
                {

                    // For example, t = typeof(int) with value "5" gives 5. A null t or an
                    // unconvertible value throws and the original value is returned.
                    val = Convert.ChangeType(value, t);
                }
                catch
                {
                    val = value;
                }
            }
            return val;
        }
    }
}
