/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * ProvinceLogType.ProvinceList, labelled province/municipality management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 省/直辖市管理
    /// </summary>
    [Serializable]
    public class ProvinceLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { ProvinceLogType.ProvinceList.ToString(), "省/直辖市管理" },
            };
        }
    }

}
