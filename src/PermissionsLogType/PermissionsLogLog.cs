/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * PermissionsLogLogType.PermissionsLogList, labelled operation log management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 操作日志管理
    /// </summary>
    [Serializable]
    public class PermissionsLogLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { PermissionsLogLogType.PermissionsLogList.ToString(), "操作日志管理" },
            };
        }
    }

}
