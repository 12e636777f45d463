/*
 * How several regex checks combine: Or is 0, And is 1.
 */
namespace Lanravia.Enum
{
    public enum RegexValidatorCompareType
    {
        Or,
        And
    }
}
