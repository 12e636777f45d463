namespace Lanravia.PermissionsLogType
{
    public enum PermissionsAdminLogType
    {
        /// <summary>
        /// List uses 8 while EditPass and EditMsg take 10 and 11; keep distinct.
        /// </summary>
        PermissionsAdminList = 8,

        /// <summary>
        /// 编辑密码
        /// </summary>
        EditPass = 10,

        /// <summary>
        /// 编辑信息
        /// </summary>
        EditMsg = 11
    }
}
