/*
 * Caches reflection lookups in process-wide concurrent dictionaries, so each distinct attribute or
 * field query runs the reflection call once. Later calls with the same key get the stored result.
 * No method here removes entries, so the caches grow with each new key.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace Lanravia
{
    /// <summary>
    /// 带缓存的反射扩展
    /// </summary>
    public static class ReflectionCacheExtensions
    {
        /// <summary>
        /// The key holds the member, the attribute type and the inherit flag, so inherit true and
        /// inherit false are cached as separate entries.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<MemberInfo, Type, bool>, object[]> AttributesCache = new ConcurrentDictionary<Tuple<MemberInfo, Type, bool>, object[]>();
        private static readonly ConcurrentDictionary<Tuple<Type, string>, FieldInfo> FieldCache = new ConcurrentDictionary<Tuple<Type, string>, FieldInfo>();

        /// <summary>
        /// 获取成员上指定类型的特性(缓存)
        /// </summary>
        public static object[] Lanravia_FastGetCustomAttributes(this MemberInfo info, Type attributeType, bool inherit = false)
        {
            if (info == null)
            {
                return new object[0];
            }
            // Every caller with the same key gets the same stored array, so writing into its
            // elements changes what later callers see.
            return AttributesCache.GetOrAdd(Tuple.Create(info, attributeType, inherit), k => k.Item1.GetCustomAttributes(k.Item2, k.Item3));
        }

        /// <summary>
        /// 获取类型的公共字段(缓存)
        /// </summary>
        public static FieldInfo Lanravia_FastGetField(this Type type, string name)
        {
            if (type == null || name == null)
            {
                return null;
            }
            // A missing field is stored as null too, so later lookups for that name return null
            // without calling GetField again.
            return FieldCache.GetOrAdd(Tuple.Create(type, name), k => k.Item1.GetField(k.Item2));
        }
    }
}
