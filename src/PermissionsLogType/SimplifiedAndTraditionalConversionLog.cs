/*
 * Gives the permission log registry one entry: the SimplifiedAndTraditionalConversionList enum
 * name, as text, paired with its fixed display label for lookups.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class SimplifiedAndTraditionalConversionLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>() { { SimplifiedAndTraditionalConversionLogType.SimplifiedAndTraditionalConversionList.ToString(), "简繁转换管理" } };
        }
    }
}
