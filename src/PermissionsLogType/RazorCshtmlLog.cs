/*
 * Gives the permission log registry one entry: this type's RazorCshtmlList enum name mapped to its
 * fixed display label.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class RazorCshtmlLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>() { { RazorCshtmlLogType.RazorCshtmlList.ToString(), "Razor模板管理" } };
        }
    }
}
