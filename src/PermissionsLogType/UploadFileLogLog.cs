/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * UploadFileLogLogType.UploadFileLog, labelled operation log management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 操作日志管理
    /// </summary>
    [Serializable]
    public class UploadFileLogLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { UploadFileLogLogType.UploadFileLog.ToString(), "操作日志管理" },
            };
        }
    }

}
