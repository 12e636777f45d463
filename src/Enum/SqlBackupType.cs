/*
 * Backup record kinds: 0 automatic backup, 1 manual backup, 2 manual restore.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 备份数据库文件类型
    /// </summary>
    public enum SqlBackupType
    {
        自动备份 = 0,
        手动备份 = 1,
        手动还原 =2,
    }
}
