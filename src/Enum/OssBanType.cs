/*
 * Two ban kinds, Hash值 as 0 and Mime类型 as 1.
 */
using System;

namespace Lanravia.Enum
{
    public enum OssBanType
    {
        Hash值 = 0,
        Mime类型 = 1,

    }
}
