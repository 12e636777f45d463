/*
 * Holds one page of grid rows with its page number and total row count; page and total are
 * read-only and can only be set through the constructor.
 */
using System.Collections.Generic;

namespace Lanravia
{
    internal class FlexiGridResult<T>
        where T : class, new()
    {
        private long _Count;
        private long _PageCurrent = 1;
        public long page { get { return _PageCurrent; } }
        public long total { get { return _Count; } }
        public IList<T> rows { get; set; }

        public FlexiGridResult(long pageCurrent, long count, IList<T> list)
        {
            this._PageCurrent = pageCurrent;
            _Count = count;
            rows = list;
        }
    }
}
