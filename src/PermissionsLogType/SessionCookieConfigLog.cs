/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * SessionCookieConfigLogType.SessionCookieConfig, labelled Session/Cookies management.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// Session/Cookies管理
    /// </summary>
    public class SessionCookieConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { SessionCookieConfigLogType.SessionCookieConfig.ToString(), "Session/Cookies管理" },
            };
        }
    }

}
