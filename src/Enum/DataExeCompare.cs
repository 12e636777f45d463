/*
 * Comparison kinds with None as 0, so an unset value reads None.
 */
namespace Lanravia.Enum
{
    public enum DataExeCompare
    {
        None = 0,
        Equal = 1,
        More = 2,
        NotEqual = 3,
    }
}
