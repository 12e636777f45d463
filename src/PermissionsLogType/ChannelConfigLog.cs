/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * ChannelConfigLogType.ChannelConfig, labelled column settings.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 栏目设置信息
    /// </summary>
    public class ChannelConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { ChannelConfigLogType.ChannelConfig.ToString(), "栏目设置信息" },
            };
        }
    }

}
