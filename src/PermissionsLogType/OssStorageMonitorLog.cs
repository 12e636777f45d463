/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * OssStorageMonitorLogType.OssStorageMonitorList, labelled cloud storage monitoring management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 云存储监控管理
    /// </summary>
    [Serializable]
    public class OssStorageMonitorLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { OssStorageMonitorLogType.OssStorageMonitorList.ToString(), "云存储监控管理" },
            };
        }
    }

}
