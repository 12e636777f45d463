/*
 * OssStorageList is this enum's lone value, pinned explicitly at 8.
 */
namespace Lanravia.PermissionsLogType
{
    public enum OssStorageLogType
    {
        OssStorageList = 8
    }
}
