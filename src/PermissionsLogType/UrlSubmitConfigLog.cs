/*
 * Gives the permission log registry one entry: the UrlSubmitConfig enum name paired with its
 * display label.
 */
using Lanravia.Enum;

namespace Lanravia.PermissionsLogType
{
    public class UrlSubmitConfigLog:IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>() { { UrlSubmitConfigLogType.UrlSubmitConfig.ToString(), "搜索收录配置管理" } };
        }
    }
}
