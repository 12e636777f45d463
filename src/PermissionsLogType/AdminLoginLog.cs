/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * AdminLoginLogType.AdminLogin and labels it login and logout.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 登录登出
    /// </summary>
    [Serializable]
    public class AdminLoginLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { AdminLoginLogType.AdminLogin.ToString(), "登录登出" },
            };
        }
    }
}
