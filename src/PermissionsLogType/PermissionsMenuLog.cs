/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * PermissionsMenuLogType.PermissionsMenuList, labelled permission menu management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 权限菜单管理
    /// </summary>
    [Serializable]
    public class PermissionsMenuLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { PermissionsMenuLogType.PermissionsMenuList.ToString(), "权限菜单管理" },
            };
        }
    }

}
