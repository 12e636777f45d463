/*
 * Value shapes: Single 0, then Multiple, Range, MultipleSlash, and MultipleAnd as 4.
 */
namespace Lanravia.Enum
{
    public enum TableListValueType
    {
        Single,
        Multiple,
        Range,
        MultipleSlash,
        MultipleAnd
    }
}
