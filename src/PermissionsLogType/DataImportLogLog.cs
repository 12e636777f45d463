/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * DataImportLogLogType.DataImportLog, labelled database import management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 数据库导入管理
    /// </summary>
    [Serializable]
    public class DataImportLogLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { DataImportLogLogType.DataImportLog.ToString(), "数据库导入管理" },
            };
        }
    }

}
