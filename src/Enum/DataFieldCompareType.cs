/*
 * Field comparison operators numbered implicitly from MoreThan as 0 to SQL as 15; inserting one
 * renumbers later members.
 */
namespace Lanravia.Enum
{
    public enum DataFieldCompareType
    {
        MoreThan,
        MoreThanEqual,
        Equal,
        LessThan,
        LessThanEqual,
        Like,
        BeLike,
        Exists,
        NotExists,
        In,
        BeIn,
        NotIn,
        NotBeIn,
        Find_In_Set,
        BeFind_In_Set,
        SQL
    }
}
