/*
 * PermissionsLogList is log type 8, the single entry of this enum.
 */
namespace Lanravia.PermissionsLogType
{
    public enum PermissionsLogLogType
    {
        PermissionsLogList = 8
    }
}
