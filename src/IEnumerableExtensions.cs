using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Appends a new item to a sequence if the item is not null.
        /// </summary>
        /// <typeparam name="T">The type of the items in the sequence</typeparam>
        /// <param name="elements">The sequence of items to be appended</param>
        /// <param name="element">The item to be appended to the sequence</param>
        /// <returns>A sequence that consists of elements followed by a single occurrence of element if element is not null.</returns>
        public static IEnumerable<T> Lanravia_AppendIfNotNull<T>(this IEnumerable<T> elements, T element)
        {
            // A null sequence yields a one-element array even when element is null.
            if (elements == null)
            {
                return new[] { element };
            }

            if (element != null)
            {
                // Concat is deferred, so later changes to elements show up when the result is
                // enumerated.
                return elements.Concat(new[] { element });
            }

            return elements;
        }

        /// <summary>
        /// Foreach.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="elements"></param>
        /// <param name="action"></param>
        public static void Lanravia_ForEach<T>(this IEnumerable<T> elements, Action<T> action)
        {
            if (elements != null)
            {
                foreach (var t in elements)
                {
                    action(t);
                }
            }
        }

        /// <summary>
        /// each.
        /// </summary>
        public static void Lanravia_Each<T>(this IEnumerable<T> elements, Action<T, int> action)
        {
            if (elements != null)
            {
                var idx = 0;
                foreach (var t in elements)
                {
                    // Indexes start at 0 and count the items passed to action.
                    action(t, idx++);
                }
            }
        }

        /// <summary>
        /// 获取单一结果，不抛出异常
        /// </summary>
        public static T Lanravia_SingleOrDefaultNotThrow<T>(this IEnumerable<T> elements)
        {
            T t = default(T);

            var flag = true;
            foreach (var item in elements)
            {
                if (flag)
                {
                    t = item;
                    flag = false;
                }
                else
                {
                    t = default(T);
                    break;
                }
            }

            return t;
        }
    }
}
