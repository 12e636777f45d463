/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * FontParamConfigLogType.FontParamConfig, labelled font configuration.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 字体配置管理
    /// </summary>
    public class FontParamConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { FontParamConfigLogType.FontParamConfig.ToString(), "字体配置管理" },
            };
        }
    }

}
