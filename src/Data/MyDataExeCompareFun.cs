/*
 * Signature for a predicate that takes one untyped value and returns a bool.
 */
namespace Lanravia.Data
{
    public delegate bool MyDataExeCompareFun(object val);
}
