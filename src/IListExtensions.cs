using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    public static class IListExtensions
    {
        /// <summary>
        /// Inserts a new item into a list if the item is not null.
        /// </summary>
        /// <typeparam name="T">The type of the items in the list</typeparam>
        /// <param name="elements">The list the item is inserted into</param>
        /// <param name="index">The index at which the item should be inserted</param>
        /// <param name="element">The item to be inserted</param>
        /// <returns>The list, containing element at index if element is not null.</returns>
        public static IList<T> Lanravia_InsertNotNull<T>(this IList<T> elements, int index, T element)
        {
            // A null list yields a new list holding element, even when element is null.
            if (elements == null)
            {
                return new List<T>() { element };
            }

            if (element != null)
            {
                // index must be between 0 and Count, as IList.Insert requires.
                elements.Insert(index, element);
            }

            return elements;
        }

        public static int Lanravia_FindIndex<T>(this IList<T> items, Predicate<T> match, int startIndex)
        {
            // A negative start is treated as 0. A start at or past Count returns -1.
            if (startIndex < 0)
            {
                startIndex = 0;
            }

            for (var i = startIndex; i < items.Count; i++)
            {
                if (match(items[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        public static int Lanravia_FindIndex<T>(this IList<T> items, Predicate<T> match)
        {
            return items.Lanravia_FindIndex(match, 0);
        }

        public static int Lanravia_FindLastIndex<T>(this IList<T> items, Predicate<T> match, int startIndex)
        {
            // A start past the end is clamped to the last index. An empty list gives -1 without
            // calling match.
            if (startIndex > items.Count - 1)
            {
                startIndex = items.Count - 1;
            }

            for (var i = startIndex; i >= 0; i--)
            {
                if (match(items[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        public static int Lanravia_FindLastIndex<T>(this IList<T> items, Predicate<T> match)
        {
            return items.Lanravia_FindLastIndex(match, items.Count - 1);
        }

        public static IList<T> Lanravia_AddBefore<T>(this IList<T> items, Predicate<T> before, T obj)
        {
            // Inserts before the first match. With no match, obj goes to the front.
            var idx = items.Lanravia_FindIndex(x => before(x));

            if (idx < 0)
            {
                idx = 0;
            }

            items.Insert(idx, obj);
            return items;
        }

        public static IList<T> Lanravia_AddAfter<T>(this IList<T> items, Predicate<T> after, T obj)
        {
            // Inserts after the last match. With no match, idx + 1 equals Count, so obj is
            // appended.
            var idx = items.Lanravia_FindLastIndex(x => after(x));

            if (idx < 0)
            {
                idx = items.Count - 1;
            }

            items.Insert(idx + 1, obj);
            return items;
        }

        /// <summary>
        /// Add range.
        /// </summary>
        public static IList<T> Lanravia_AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            if (items != null)
            {
                foreach (var item in items)
                {
                    // Items already present are skipped, including repeats within items, since the
                    // list grows as it goes. Each check scans the whole list.
                    if (!list.Contains(item))
                    {
                        list.Add(item);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Add if not null.
        /// </summary>
        public static IList<T> Lanravia_AddNotNull<T>(this IList<T> list, T item)
        {
            if (item != null)
            {
                list.Add(item);
            }

            return list;
        }
    }
}
