/*
 * Adds each item to the set and returns how many were newly added; items already present or
 * repeated are not counted, and null items throws.
 */
using System.Collections.Generic;

namespace Lanravia
{
    public static class ISetExtensions
    {
        /// <summary>
        /// Add range.
        /// </summary>
        public static long Lanravia_AddRange<T>(this ISet<T> set, IEnumerable<T> items)
        {
            long result = 0;

            foreach (var item in items)
            {
                result += set.Add(item) ? 1 : 0;
            }

            return result;
        }
    }
}
