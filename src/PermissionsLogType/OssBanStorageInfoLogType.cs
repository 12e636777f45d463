/*
 * One log type, OssBanStorageInfoList, numbered 8, as OssStorageList and OssStorageMonitorList
 * are.
 */
namespace Lanravia.PermissionsLogType
{
    public enum OssBanStorageInfoLogType
    {
        OssBanStorageInfoList = 8
    }
}
