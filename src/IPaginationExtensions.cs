/*
 * Slices one page out of in-memory sequences or IQueryable sources. The counted overloads first
 * compute the total and the page count, and return null when the source is empty or the page lies
 * past the last one. The uncounted overloads reject only a null source or a non-positive page
 * number. The IQueryable overloads bind to Queryable Skip and Take, so the provider runs a count
 * query and then a page query.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    public static class IPaginationExtensions
    {
        /// <summary>
        /// 返回集合分页数据
        /// </summary>
        /// <param name="superset">源集合</param>
        /// <param name="pageNumber">当前页</param>
        /// <param name="pageSize">每页数据量</param>
        /// <param name="count">符合要求的结果数</param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IList<T> ToPaginationList<T>(this IEnumerable<T> superset, int pageNumber, int pageSize, out long count)
        {
            if (superset != null)
            {
                // LongCount enumerates the whole sequence, and Skip/Take enumerate it again, so
                // the source is read twice.
                count = superset.LongCount();
                var page = 0L;
                // Ceiling division: count 25 with pageSize 10 leaves remainder 5, giving 3 pages,
                // while count 20 gives exactly 2. A pageSize of 0 throws DivideByZeroException.
                if (count % pageSize == 0)
                {
                    page = count / pageSize;
                }
                else
                {
                    page = (count / pageSize) + 1;
                }

                // Page 4 of 3 pages returns null, and so does an empty source even for page 1.
                // Page 0 is not rejected: it skips -10 items, which LINQ treats as 0, so it
                // returns the first page.
                if (pageNumber > page || page == 0)
                {
                    return null;
                }

                // Page 3 with size 10 skips 20 items and takes at most 10.
                return superset.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
            }

            count = 0;
            return null;
        }

        /// <summary>
        /// 返回集合分页数据
        /// </summary>
        /// <param name="superset">源集合</param>
        /// <param name="pageNumber">当前页</param>
        /// <param name="pageSize">每页数据量</param>
        /// <param name="count">符合要求的结果数</param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IList<T> ToPaginationList<T>(this IQueryable<T> superset, int pageNumber, int pageSize, out long count)
        {
            if (superset != null)
            {
                count = superset.LongCount();
                var page = 0L;
                if (count % pageSize == 0)
                {
                    page = count / pageSize;
                }
                else
                {
                    page = (count / pageSize) + 1;
                }

                if (pageNumber > page || page == 0)
                {
                    return null;
                }

                return superset.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
            }

            count = 0;
            return null;
        }

        /// <summary>
        /// 返回集合分页数据
        /// </summary>
        public static IList<T> ToPaginationList<T>(this IEnumerable<T> superset, int pageNumber, int pageSize)
        {
            // Nothing is counted here, so a page past the end gives an empty list instead of null.
            if (superset == null || pageNumber <= 0)
            {
                return null;
            }

            return superset.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }

        /// <summary>
        /// 返回集合分页数据
        /// </summary>
        public static IList<T> ToPaginationList<T>(this IQueryable<T> superset, int pageNumber, int pageSize)
        {
            if (superset == null || pageNumber <= 0)
            {
                return null;
            }

            return superset.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }
    }
}
