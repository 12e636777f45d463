/*
 * Registers one log type: RegistTo keys an entry by the string form of CityLogType.CityList,
 * labelled city management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 城市管理
    /// </summary>
    [Serializable]
    public class CityLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { CityLogType.CityList.ToString(), "城市管理" },
            };
        }
    }

}
