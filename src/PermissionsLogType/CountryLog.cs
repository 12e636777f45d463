/*
 * Registers one log type: RegistTo keys an entry by the string form of CountryLogType.CountryList,
 * labelled country/region management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 国家/地区管理
    /// </summary>
    [Serializable]
    public class CountryLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { CountryLogType.CountryList.ToString(), "国家/地区管理" },
            };
        }
    }

}
