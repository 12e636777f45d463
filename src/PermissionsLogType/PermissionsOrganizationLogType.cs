/*
 * Only value PermissionsOrganizationList is 0 and therefore also the enum's default.
 */
namespace Lanravia.PermissionsLogType
{
    public enum PermissionsOrganizationLogType
    {
        PermissionsOrganizationList = 0
    }
}
