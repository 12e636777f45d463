/*
 * Operations with None as 0, the default, then Forever and TimeLimit.
 */
namespace Lanravia.Enum
{
    public enum ChildIpOperate
    {
        None = 0,
        Forever = 1,
        TimeLimit = 2,
    }
}
