/*
 * Comparison operators with explicit values, Equal 0 through LessThanEqual 5.
 */
namespace Lanravia.Enum
{
    public enum Operateor
    {
        Equal =0,
        NotEqual = 1,
        GreaterThan =2,
        GreaterThanEqual=3,
        LessThan = 4,
        LessThanEqual =5
    }
}
