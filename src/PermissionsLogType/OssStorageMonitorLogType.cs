/*
 * Single log type OssStorageMonitorList, equal to 8; the zero default is unnamed.
 */
namespace Lanravia.PermissionsLogType
{
    public enum OssStorageMonitorLogType
    {
        OssStorageMonitorList = 8
    }
}
