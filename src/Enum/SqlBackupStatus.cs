/*
 * Backup run states: 0 running, 1 failed, 2 succeeded.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 备份数据库状态
    /// </summary>
    public enum SqlBackupStatus
    {
        正在执行 = 0,
        操作失败 = 1,
        操作成功 = 2,
    }
}
