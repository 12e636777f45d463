/*
 * Disposes, on a best-effort basis, the disposable items of a collection and then the object
 * itself, ignoring any exception, and returns the same object so calls can be chained.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Lanravia
{
    /// <summary>
    /// 回收扩展操作
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static class DisposeExtensions
    {
        /// <summary>
        /// 尝试回收对象
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>返回原来对象</returns>
        public static object TryDispose(this object obj)
        {
            // Null is returned unchanged.
            if (obj == null) return obj;

            IEnumerable enumerable = obj as IEnumerable;
            if (enumerable != null)
            {
                // An IList is walked directly. Any other enumerable is first copied into a list of
                // only its disposable items, so a lazy sequence is enumerated once.
                IList list = obj as IList;
                if (list == null)
                {
                    list = new List<object>();
                    foreach (var item in enumerable)
                    {
                        if (item is IDisposable)
                            list.Add(item);
                    }
                }

                foreach (var item in list)
                {
                    IDisposable d = item as IDisposable;
                    if (d != null)
                    {
                        try
                        {
                            d.Dispose();
                        }
                        catch { }
                    }
                }
            }

            // This also runs for collections, so a disposable collection has its items disposed
            // first and then itself.
            IDisposable disposable = obj as IDisposable;
            if (disposable != null)
            {
                try
                {
                    disposable.Dispose();
                }
                catch { }
            }

            return obj;
        }
    }
}
