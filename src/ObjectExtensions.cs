/*
 * Null-tolerant equality, a best-effort type conversion, and JSON helpers built on
 * Newtonsoft.Json. Conversion tries these steps in order and stops at the first success: return a
 * compatible instance as-is, handle enum cases, call Convert.ChangeType, parse a string as JSON,
 * then round-trip the object through JSON. When every step fails it returns the caller's default.
 */
using System;
using Newtonsoft.Json;

namespace Lanravia
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// 是否相等
        /// </summary>
        /// <returns><c>true</c>, if supports null was equaled, <c>false</c> otherwise.</returns>
        /// <param name="obj">Object.</param>
        /// <param name="target"></param>
        public static bool Lanravia_EqualsSupportsNull(this object obj, object target)
        {
            // These null checks ensure Equals below is only ever called on a non-null obj.
            if (obj == null && target == null)
            {
                return true;
            }

            if (obj == null && target != null)
            {
                return false;
            }

            if (obj != null && target == null)
            {
                return false;
            }

            if (obj == target)
            {
                return true;
            }

            return obj.Equals(target);
        }

        public static T Lanravia_ConvertOrDefault<T>(this object obj, T defaultValue = default(T))
        {
            // The result is cast to T, so the default passed in is returned boxed and unboxed
            // unchanged.
            return (T)obj.Lanravia_ConvertOrDefault(typeof(T), defaultValue);
        }

        public static object Lanravia_ConvertOrDefault(this object obj, Type type, object defaultValue)
        {
            if (obj == null)
            {
                return defaultValue;
            }

            var objType = obj.GetType();

            // An instance already assignable to the target is returned itself, so a string
            // requested as object comes back as the same reference.
            if (type.IsAssignableFrom(objType))
            {
                return obj;
            }

            try
            {
                if (objType.IsEnum && type == typeof(int))
                {
                    return Convert.ToInt32(obj);
                }

                if (type.IsEnum)
                {
                    try
                    {
                        if (obj.GetType() == type)
                        {
                            return Convert.ChangeType(obj, type);
                        }

                        // "2" becomes enum value 2 even if undefined. A non-numeric "red" goes to
                        // a case-insensitive Enum.Parse, and a parse failure falls to the catch
                        // returning defaultValue.
                        if (obj.GetType() == typeof(string))
                        {
                            try
                            {
                                return System.Enum.ToObject(type, Convert.ToInt32(obj));
                            }
                            catch
                            {
                                return System.Enum.Parse(type, obj?.ToString() ?? "", true);
                            }
                        }

                        // Enum.ToObject accepts integral values; other types throw and yield
                        // defaultValue.
                        return System.Enum.ToObject(type, obj);
                    }
                    catch
                    {
                        return defaultValue;
                    }
                }

                // Works for IConvertible sources, e.g. "12" to int gives 12; anything else throws
                // into the JSON fallbacks below.
                return Convert.ChangeType(obj, type);
            }
            catch
            {
                if (objType == typeof(string))
                {
                    try
                    {
                        // Lets a string such as "[1,2]" become a List<int>.
                        return JsonConvert.DeserializeObject(obj?.ToString() ?? "", type);
                    }
                    catch
                    {
                    }
                }

                try
                {
                    // Maps between object shapes by serializing then deserializing into the target
                    // type.
                    return JsonConvert.DeserializeObject(JsonConvert.SerializeObject(obj), type);
                }
                catch
                {
                }

                return defaultValue;
            }
        }

        /// <summary>
        /// 转换成json字符串
        /// </summary>
        /// <param name="model">Model.</param>
        public static string Lanravia_ToJsonString(this object model)
        {
            if (model == null)
            {
                return "null";
            }

            return JsonConvert.SerializeObject(model);
        }

        /// <summary>
        /// 创建对象的副本,不会对当前对象产生影响
        /// </summary>
        public static T Lanravia_FromJsonString<T>(this T obj)
        {
            // Deep copy by serialization: only the members Json.NET serializes are copied, and the
            // source object is not modified.
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj));
        }
    }
}
