/*
 * Calls a method on an instance with an object array of arguments.
 */
namespace Lanravia
{
    public delegate object MethodInvoker(object instance, object[] parameters);
}
