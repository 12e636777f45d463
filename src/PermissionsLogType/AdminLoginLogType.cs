/*
 * Holds one log type, AdminLogin, fixed at 2001; default(AdminLoginLogType) is 0, which names no
 * member.
 */
namespace Lanravia.PermissionsLogType
{
    public enum AdminLoginLogType
    {
        AdminLogin = 2001
    }
}
