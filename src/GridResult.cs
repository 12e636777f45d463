/*
 * Wraps one page of grid rows with its page number and total count, either as dictionaries or as a
 * typed list. Page and total are fixed at construction, while rows stays settable.
 */
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// 列表 返回 給前端類
    /// </summary>
    public class GridResult
    {
        /// <summary>
        /// Starts at 1, but every constructor overwrites it with pageCurrent, which is not
        /// range-checked.
        /// </summary>
        private long _PageCurrent = 1;
        /// <summary>
        /// page
        /// </summary>
        public long page
        {
            get { return _PageCurrent; }
        }
        private long _Count;

        /// <summary>
        /// total
        /// </summary>
        public long total
        {
            get { return _Count; }
        }

        /// <summary>
        /// rows 数据
        /// </summary>
        public IList<MyDictionary<string, object>> rows { get; set; }

        public GridResult(long pageCurrent, long count, IList<MyDictionary<string, object>> list)
        {
            _PageCurrent = pageCurrent;
            _Count = count;
            rows = list;
            // A non-positive count falls back to the row count: count 0 with a list of 3 rows
            // gives total 3, while with a null list total stays at the count passed.
            if (count <= 0 && list != null)
            {
                _Count = list.Count;
            }
        }

    }

    /// <summary>
    /// 列表 返回 給前端類
    /// </summary>
    public class GridResult<T> where T : class
    {
        private long _PageCurrent = 1;
        /// <summary>
        /// page
        /// </summary>
        public long page
        {
            get { return _PageCurrent; }
        }
        private long _Count;

        /// <summary>
        /// total
        /// </summary>
        public long total
        {
            get { return _Count; }
        }

        /// <summary>
        /// rows 数据
        /// </summary>
        public IList<T> rows { get; set; }

        public GridResult(long pageCurrent, long count, IList<T> list)
        {
            _PageCurrent = pageCurrent;
            _Count = count;
            rows = list;
            // Same fallback as the untyped version; replacing rows later does not update total.
            if (count <= 0 && list != null)
            {
                _Count = list.Count;
            }
        }

    }
}
