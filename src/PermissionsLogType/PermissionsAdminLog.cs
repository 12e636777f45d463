/*
 * Registers administrator log types. RegistTo returns three entries, each keyed by the string form
 * of a PermissionsAdminLogType member: administrator management, change password and edit profile.
 * The entries share one dictionary, so the three key strings must differ.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 管理员管理
    /// 权限设置
    /// </summary>
    [Serializable]
    public class PermissionsAdminLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { PermissionsAdminLogType.PermissionsAdminList.ToString(), "管理员管理" },
                { PermissionsAdminLogType.EditPass.ToString(), "修改密码" },
                { PermissionsAdminLogType.EditMsg.ToString(), "修改资料" },
            };
        }
    }

}
