/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * OssBanStorageInfoLogType.OssBanStorageInfoList, labelled cloud storage warning management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 云存储警告信息管理
    /// </summary>
    [Serializable]
    public class OssBanStorageInfoLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { OssBanStorageInfoLogType.OssBanStorageInfoList.ToString(), "云存储警告信息管理" },
            };
        }
    }

}
