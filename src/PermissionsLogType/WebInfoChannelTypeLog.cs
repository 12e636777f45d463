/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * WebInfoChannelTypeLogType.WebInfoChannelType, labelled site column information.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 网站栏目信息
    /// </summary>
    public class WebInfoChannelTypeLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { WebInfoChannelTypeLogType.WebInfoChannelType.ToString(), "网站栏目信息" },
            };
        }
    }

}
