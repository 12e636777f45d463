/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * PermissionsOrganizationLogType.PermissionsOrganizationList, labelled organization structure
 * management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 组织架构管理
    /// </summary>
    [Serializable]
    public class PermissionsOrganizationLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { PermissionsOrganizationLogType.PermissionsOrganizationList.ToString(), "组织架构管理" },
            };
        }
    }

}
