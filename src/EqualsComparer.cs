/*
 * Declares a generic delegate that takes two values of one type and returns a bool.
 */
namespace Lanravia
{
    public delegate bool EqualsComparer<T>(T x, T y);
}
