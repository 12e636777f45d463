/*
 * Declares two log-type registrations for translation. Each RegistTo returns a new one-entry
 * dictionary that maps the string form of its type member to a label. This first one covers
 * translation configuration.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 翻译配置管理
    /// </summary>
    public class TranslateConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { TranslateConfigLogType.TranslateConfig.ToString(), "翻译配置管理" },
            };
        }
    }

    /// <summary>
    /// 翻译接口参数信息
    /// </summary>
    public class TranslateParamConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            // Labels the translation interface parameters.
            return new MyDictionary<string, string>
            {
                { TranslateParamConfigLogType.TranslateParamConfig.ToString(), "翻译接口参数信息" },
            };
        }
    }

}
