/*
 * Gives the permission log registry one entry: this type's LangCommandList enum name mapped to its
 * fixed display label.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class LangCommandLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>() { { LangCommandLogType.LangCommandList.ToString(), "语言包命令管理" } };
        }
    }
}
