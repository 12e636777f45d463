/*
 * Gives the permission log registry one entry: the LinkUrl301ToOtherList enum name paired with its
 * fixed display label.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class LinkUrl301ToOtherLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>() { { LinkUrl301ToOtherLogType.LinkUrl301ToOtherList.ToString(), "SEO301管理" } };
        }
    }
}
