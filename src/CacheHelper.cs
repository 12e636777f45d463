/*
 * Static entry point for caching that forwards every call to one shared ICacheHelper. It starts
 * with a MemoryCacheHelper and can be switched once through Init, after which all reads and writes
 * go to the new backend. GetOrSet adds a load-on-miss step on top of Get and Set.
 */
using System;
using System.Collections.Generic;
using System.Web.Caching;

namespace Lanravia
{
    public partial class CacheHelper
    {
        /// <summary>
        /// The backend used by every method; Init replaces it at most once.
        /// </summary>
        private static ICacheHelper _cache = new MemoryCacheHelper();

        private static bool isInited = false;

        public static void Init(ICacheHelper cache)
        {
            // Only the first Init call takes effect; later calls are ignored, even when they pass
            // a different cache.
            if (isInited)
            {
                return;
            }

            //释放原来的缓存
            _cache.Dispose();

            // The old backend is disposed before the swap. For MemoryCacheHelper, Dispose does
            // nothing, so its entries stay in HttpRuntime.Cache.
            _cache = cache;
            isInited = true;
        }

        /// <summary>
        /// 检查键值是不是在缓存中
        /// </summary>
        /// <param name="CacheKey">The cache key.</param>
        public static bool isExists(string CacheKey)
        {
            return _cache.isExists(CacheKey);
        }

        public static void Remove(string CacheKey)
        {
            _cache.Remove(CacheKey);
        }

        public static void RemoveAll()
        {
            _cache.RemoveAll();
        }

        public static void RemoveStart(string strStart)
        {
            _cache.RemoveStart(strStart);
        }

        /// <summary>
        /// 获取数据缓存
        /// </summary>
        /// <param name="CacheKey">缓存Key</param>
        public static T Get<T>(string CacheKey) where T : class
        {
            return _cache.Get<T>(CacheKey);
        }

        /// <summary>
        /// 获取数据缓存
        /// </summary>
        /// <param name="CacheKey">缓存Key</param>
        public static object Get(string CacheKey)
        {
            return _cache.Get(CacheKey);
        }


        /// <summary>
        /// 获取缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cacheKey">缓存键名</param>
        /// <param name="setFunction">未取得缓存时执行函数</param>
        /// <returns></returns>
        public static T GetOrSet<T>(string cacheKey, Func<T> setFunction)
        {
            object rawValue = _cache.Get(cacheKey);
            // A stored value of another type makes this cast throw InvalidCastException. A stored
            // null counts as a miss.
            T cacheValue = rawValue == null ? default(T) : (T)rawValue;
            if (rawValue == null && setFunction != null)
            {
                cacheValue = setFunction();
                // A null result is not cached, so setFunction runs again on the next call. For a
                // non-nullable value type T this check is always true, so a result such as 0 is
                // cached.
                if (cacheValue != null)
                {
                    CacheHelper.Set(cacheKey, cacheValue);
                }
            }
            return cacheValue;
        }

        /// <summary>
        /// 获取缓存
        /// </summary>
        /// <param name="cacheKey">缓存键名</param>
        /// <param name="setFunction">未取得缓存时执行函数</param>
        /// <returns></returns>
        public static object GetOrSet(string cacheKey, Func<object> setFunction)
        {
            var cacheValue = _cache.Get(cacheKey);
            // Same flow as GetOrSet<T>, without the cast. When setFunction is null, a miss simply
            // returns null.
            if (cacheValue == null)
            {
                if (setFunction != null)
                {
                    cacheValue = setFunction();
                }
                if (cacheValue != null)
                {
                    CacheHelper.Set(cacheKey, cacheValue);
                }
            }
            return cacheValue;
        }

        /// <summary>
        /// 取得所有缓存的Key : 用于枚举缓存Key
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAllKeys()
        {
            return _cache.GetAllKeys();
        }

        /// <summary>
        /// 设置数据缓存
        /// </summary>
        /// <param name="CacheKey">缓存Key</param>
        /// <param name="value">存储的数据对象</param>
        public static void Set(string CacheKey, object value)
        {
            _cache.Set(CacheKey, value);
        }

        /// <summary>
        /// 设置数据缓存
        /// </summary>
        /// <param name="CacheKey">缓存Key</param>
        /// <param name="value">存储的数据对象</param>
        /// <param name="expiressAbsoulte">绝对过期时间</param>
        public static void Set(string CacheKey, object value, DateTimeOffset expiressAbsoulte)
        {
            _cache.Set(CacheKey, value, expiressAbsoulte);
        }

        /// <summary>
        /// 设置数据缓存
        /// </summary>
        /// <param name="CacheKey">缓存Key</param>
        /// <param name="value">存储的数据对象</param>
        /// <param name="expiressAbsoulte">过期时长</param>
        public static void Set(string CacheKey, object value, TimeSpan expiressAbsoulte)
        {
            // The TimeSpan is passed straight through, and MemoryCacheHelper treats it as a
            // sliding expiration, not an absolute one.
            _cache.Set(CacheKey, value, expiressAbsoulte);
        }
    }
}
