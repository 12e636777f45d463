/*
 * Gives the permission log registry one entry: this type's LanguageInfoList enum name mapped to
 * its fixed display label.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class LanguageInfoLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>() { { LanguageInfoLogType.LanguageInfoList.ToString(), "语言管理" } };
        }
    }
}
