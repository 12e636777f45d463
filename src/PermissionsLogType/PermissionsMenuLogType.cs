/*
 * PermissionsMenuList equals 0, so default-initialised fields of this type read as it.
 */
namespace Lanravia.PermissionsLogType
{
    public enum PermissionsMenuLogType
    {
        PermissionsMenuList = 0

    }
}
