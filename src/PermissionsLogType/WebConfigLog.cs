/*
 * Registers one log type: RegistTo keys an entry by the string form of WebConfigLogType.WebConfig,
 * labelled site configuration.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 网站配置管理
    /// </summary>
    public class WebConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { WebConfigLogType.WebConfig.ToString(), "网站配置管理" },
            };
        }
    }

}
