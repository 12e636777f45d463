/*
 * Link open targets named after HTML target keywords, _self 0 to _top 3.
 */
using System;

namespace Lanravia.Enum
{
    /// <summary>
    /// 链接打开方式
    /// </summary>
    public enum Target
    {
        _self =0,
        _blank =1,
        _parent = 2,
        _top=3,
    }
}
