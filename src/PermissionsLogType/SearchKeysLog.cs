/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * SearchKeysLogType.SearchKeysList, labelled information management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 信息管理
    /// </summary>
    [Serializable]
    public class SearchKeysLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { SearchKeysLogType.SearchKeysList.ToString(), "信息管理" },
            };
        }
    }

}
