/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * SearchConfigLogType.SearchConfig, labelled search configuration.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 搜索配置管理
    /// </summary>
    public class SearchConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { SearchConfigLogType.SearchConfig.ToString(), "搜索配置管理" },
            };
        }
    }

}
