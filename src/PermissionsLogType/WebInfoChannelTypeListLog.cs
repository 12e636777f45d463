/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * WebInfoChannelTypeListLogType.WebInfoChannelTypeList, labelled site column parameters.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 网站栏目参数信息
    /// </summary>
    public class WebInfoChannelTypeListLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { WebInfoChannelTypeListLogType.WebInfoChannelTypeList.ToString(), "网站栏目参数信息" },
            };
        }
    }

}
