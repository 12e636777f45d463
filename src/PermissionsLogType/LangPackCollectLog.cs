/*
 * Gives the permission log registry one entry: the LangPackCollectList enum name paired with its
 * fixed display label.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class LangPackCollectLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>() { { LangPackCollectLogType.LangPackCollectList.ToString(), "语言包信息管理" } };
        }
    }
}
