/*
 * Gives the permission log registry one entry: the PageClientIdSecurityList enum name paired with
 * its fixed display label.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class PageClientIdSecurityLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>() { { PageClientIdSecurityLogType.PageClientIdSecurityList.ToString(), "客户端安全管理" } };
        }
    }
}
