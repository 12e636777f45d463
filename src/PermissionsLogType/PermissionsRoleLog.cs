/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * PermissionsRoleLogType.PermissionsRoleList, labelled role management, in a new dictionary.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 角色管理
    /// </summary>
    [Serializable]
    public class PermissionsRoleLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { PermissionsRoleLogType.PermissionsRoleList.ToString(), "角色管理" },
            };
        }
    }

}
