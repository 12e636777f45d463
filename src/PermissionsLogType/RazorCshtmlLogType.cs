/*
 * Single log type RazorCshtmlList, explicitly numbered 3; a zero default names nothing.
 */
namespace Lanravia.PermissionsLogType
{
    public enum RazorCshtmlLogType
    {
        RazorCshtmlList = 3
    }
}
