/*
 * Reads a member value from an untyped instance, returned as object.
 */
namespace Lanravia
{
    public delegate object MemberGetter(object instance);
}
