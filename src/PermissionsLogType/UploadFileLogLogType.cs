/*
 * Single log type UploadFileLog, explicitly set to 8; zero names no member.
 */
namespace Lanravia.PermissionsLogType
{
    public enum UploadFileLogLogType
    {
        UploadFileLog = 8
    }
}
