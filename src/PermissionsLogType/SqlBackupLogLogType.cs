/*
 * SqlBackupLog, the single member, uses the explicit integer 8.
 */
namespace Lanravia.PermissionsLogType
{
    public enum SqlBackupLogLogType
    {
        SqlBackupLog = 8
    }
}
