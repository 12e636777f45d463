/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * SqlBackupLogLogType.SqlBackupLog, labelled database backup/restore management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 数据库备份/还原管理
    /// </summary>
    [Serializable]
    public class SqlBackupLogLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { SqlBackupLogLogType.SqlBackupLog.ToString(), "数据库备份/还原管理" },
            };
        }
    }

}
