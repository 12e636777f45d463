/*
 * Writes an untyped value to a member of an untyped instance.
 */
namespace Lanravia
{
    public delegate void MemberSetter(object instance, object value);
}
