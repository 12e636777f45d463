/*
 * Gives the permission log registry one entry: the PageIpSecurityList enum name paired with its
 * fixed display label.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class PageIpSecurityLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>() { { PageIpSecurityLogType.PageIpSecurityList.ToString(), "IP安全管理" } };
        }
    }
}
