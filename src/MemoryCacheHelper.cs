/*
 * Implements ICacheHelper on top of HttpRuntime.Cache, the single cache of the running web
 * application, so every instance reads and writes the same entries. Blank keys are ignored by
 * every read and write, and null values are never stored. Time is a string fixed per instance from
 * NumberHelper.RndDateTimeNum().
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public class MemoryCacheHelper : ICacheHelper
    {
        public string Time
        {
            get
            {
                return _time;
            }
        }

        private System.Web.Caching.Cache _cache;

        private string _time = NumberHelper.RndDateTimeNum();

        /// <summary>
        /// c#缓存机制
        /// </summary>
        public MemoryCacheHelper()
        {
            // The store is shared rather than created here, and Dispose below does nothing with
            // it.
            _cache = System.Web.HttpRuntime.Cache;
        }

        /// <summary>
        /// 检查键值是不是在缓存中
        /// </summary>
        /// <param name="CacheKey">The cache key.</param>
        public bool isExists(string CacheKey)
        {
            if (string.IsNullOrWhiteSpace(CacheKey))
            {
                return false;
            }
            return _cache.Get(CacheKey) != null;
        }

        public void Remove(string CacheKey)
        {
            if (!string.IsNullOrWhiteSpace(CacheKey))
            {
                _cache.Remove(CacheKey);
            }
        }

        public void RemoveAll()
        {
            // Mono 里别的线程删除的缓存项键为空，边枚举边删会出错：先取出全部键
            foreach (string key in GetAllKeys())
            {
                _cache.Remove(key);
            }
            Dispose();
        }

        public void RemoveStart(string strStart)
        {
            foreach (string key in GetAllKeys())
            {
                // Matching is case-sensitive and culture-aware. Keys are collected first, for the
                // same reason as in RemoveAll.
                if (key.StartsWith(strStart))
                {
                    _cache.Remove(key);
                }
            }
        }

        public List<string> GetAllKeys()
        {
            // Convert.ToString turns a null key into an empty string, so the list can hold empty
            // entries.
            var enu = _cache.GetEnumerator();
            List<string> KeyList = new List<string>();
            while (enu.MoveNext())
            {
                // 别的线程刚删除的项键为空
                KeyList.Add(Convert.ToString(enu.Key));
            }
            return KeyList;
        }

        public T Get<T>(string CacheKey) where T : class
        {
            // Under the class constraint a missing entry casts to null, while an entry of another
            // type throws InvalidCastException.
            return (T)this.Get(CacheKey);
        }

        /// <summary>
        /// 获取数据缓存
        /// </summary>
        /// <param name="CacheKey">Cachekey.</param>
        public object Get(string CacheKey)
        {
            if (string.IsNullOrWhiteSpace(CacheKey)) return null;
            return _cache.Get(CacheKey);
        }


        /// <summary>
        /// 设置数据缓存
        /// </summary>
        /// <param name="CacheKey">缓存Key</param>
        /// <param name="value">存储的数据对象</param>
        public void Set(string CacheKey, object value)
        {
            if (!string.IsNullOrWhiteSpace(CacheKey) && value != null)
            {
                // Insert replaces any existing entry under the key. With no expiry, the item stays
                // until it is removed or the cache evicts it under memory pressure.
                _cache.Insert(CacheKey, value);
            }
        }

        public void Set(string CacheKey, object value, double expirationMinute)
        {
            if (!string.IsNullOrWhiteSpace(CacheKey) && value != null)
            {
                // (now + minutes) - now is simply the minute count as a TimeSpan. So 30 gives a
                // 30-minute sliding expiration through the TimeSpan overload, not an absolute one.
                var now = TimeHelper.Now;
                var expirationTime = now.AddMinutes(expirationMinute);
                var expires = expirationTime - now;
                this.Set(CacheKey, value, expires);
            }
        }
        /// <summary>
        /// 设置数据缓存（绝对过期时间）
        /// </summary>
        /// <param name="CacheKey">缓存Key</param>
        /// <param name="value">存储的数据对象</param>
        public void Set(string CacheKey, object value, DateTimeOffset expirationTime)
        {
            if (!string.IsNullOrWhiteSpace(CacheKey) && value != null)
            {
                // The offset is converted to UTC. NotRemovable keeps the item from being evicted
                // under memory pressure, so only the expiry or Remove clears it.
                _cache.Insert(CacheKey, value, null,
                    expirationTime.UtcDateTime, System.Web.Caching.Cache.NoSlidingExpiration,
                    System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
        }

        /// <summary>
        /// 设置数据缓存（滑动过期）
        /// </summary>
        /// <param name="CacheKey">缓存Key</param>
        /// <param name="value">存储的数据对象</param>
        /// <param name="expirationTime">滑动过期时长（如果在过期时间内有操作，则以当前时间点延长过期时间）</param>
        public void Set(string CacheKey, object value, TimeSpan expirationTime)
        {
            if (!string.IsNullOrWhiteSpace(CacheKey) && value != null)
            {
                // Each read restarts the window. Cache.Insert rejects a negative window, or one
                // longer than a year, with ArgumentOutOfRangeException.
                _cache.Insert(CacheKey, value, null,
                    System.Web.Caching.Cache.NoAbsoluteExpiration, expirationTime,
                    System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
        }

        public void Dispose()
        {
        }
    }
}
