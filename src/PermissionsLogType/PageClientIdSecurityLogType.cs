/*
 * PageClientIdSecurityList, value 8, is the only log type declared here.
 */
namespace Lanravia.PermissionsLogType
{
    public enum PageClientIdSecurityLogType
    {
        PageClientIdSecurityList = 8
    }
}
