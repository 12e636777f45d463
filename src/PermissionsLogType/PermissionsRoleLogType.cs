/*
 * PermissionsRoleList is fixed at 8, the sole member of this log-type enum.
 */
namespace Lanravia.PermissionsLogType
{
    public enum PermissionsRoleLogType
    {
        PermissionsRoleList = 8
    }
}
