/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * IModelConfigLogType.IModelConfig, labelled information configuration settings.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 信息配置设置信息
    /// </summary>
    public class IModelConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { IModelConfigLogType.IModelConfig.ToString(), "信息配置设置信息" },
            };
        }
    }

}
