/*
 * Lone member PageIpSecurityList keeps the explicit number 8 regardless of declaration order.
 */
namespace Lanravia.PermissionsLogType
{
    public enum PageIpSecurityLogType
    {
        PageIpSecurityList = 8
    }
}
