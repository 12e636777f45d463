/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * OssStorageLogType.OssStorageList, labelled cloud storage file management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 云存储文件管理
    /// </summary>
    [Serializable]
    public class OssStorageLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { OssStorageLogType.OssStorageList.ToString(), "云存储文件管理" },
            };
        }
    }

}
