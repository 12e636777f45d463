/*
 * UploadConfig, value 0, is the enum's only member and its default.
 */
namespace Lanravia.PermissionsLogType
{
    public enum UploadConfigLogType
    {
        UploadConfig = 0
    }
}
