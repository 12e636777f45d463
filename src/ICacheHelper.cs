using System;
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// Cache contract; Get&lt;T&gt; needs a reference type so a miss can yield null.
    /// </summary>
    public interface ICacheHelper
    {
        /// <summary>   
        /// 判断缓存是否存在   
        /// </summary>   
        /// <param name="CacheKey"></param>   
        /// <returns>存在则返回true not,则返回 false</returns>   
        bool isExists(string CacheKey);

        /// <summary>   
        /// 根据key删除缓存项   
        /// </summary>   
        /// <param name="CacheKey"></param>   
        void Remove(string CacheKey);

        /// <summary>   
        /// 移出全部缓存       
        /// </summary>       
        void RemoveAll();


        /// <summary>   
        /// 根据开始项移出缓存       
        /// </summary>       
        void RemoveStart(string strStart);

        /// <summary>
        /// 根据key获得值
        /// </summary>
        /// <typeparam name="T">返回值的类型</typeparam>
        /// <param name="CacheKey">key</param>
        /// <returns>值</returns>
        T Get<T>(string CacheKey) where T : class;

        /// <summary>
        /// 根据key获得值
        /// </summary>
        /// <param name="CacheKey">key</param>
        /// <returns>值</returns>
        object Get(string CacheKey);

        /// <summary>
        /// Returns every key currently held, for scanning or prefix-based removal.
        /// </summary>
        List<string> GetAllKeys();

        /// <summary>   
        /// 写入缓存  
        /// </summary>   
        /// <param name="CacheKey">key</param>   
        /// <param name="value">值</param>  
        void Set(string CacheKey, object value);

        /// <summary>   
        /// 写入缓存  
        /// </summary>   
        /// <param name="CacheKey">key</param>   
        /// <param name="value">值</param>  
        /// <param name="expiressAbsoulte">缓存时间（绝对）</param>  
        void Set(string CacheKey, object value, DateTimeOffset expiressAbsoulte);

        /// <summary>   
        /// 写入缓存  
        /// </summary>   
        /// <param name="CacheKey">key</param>   
        /// <param name="value">值</param>  
        /// <param name="expiressAbsoulte">缓存时间相对（考虑到用户如果每5分钟访问一次缓存就一直不会失效这样会造成一些问题 所以这里不推荐使用）</param>  
        void Set(string CacheKey, object value, TimeSpan expiressAbsoulte);

        /// <summary>
        /// Declared here rather than inheriting IDisposable, so using blocks cannot wrap it.
        /// </summary>
        void Dispose();
    }
}
