/*
 * FileUploadConfig pinned at 1000, the lone value of this log-type enum.
 */
namespace Lanravia.PermissionsLogType
{
    public enum FileUploadConfigLogType
    {
        FileUploadConfig = 1000
    }
}
