/*
 * Registers one log type: RegistTo keys an entry by the string form of AreaLogType.AreaList,
 * labelled county/district management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 县/区管理
    /// </summary>
    [Serializable]
    public class AreaLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { AreaLogType.AreaList.ToString(), "县/区管理" },
            };
        }
    }

}
