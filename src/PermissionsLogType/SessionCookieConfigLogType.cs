/*
 * SessionCookieConfig at 0 is both the lone member and the default.
 */
namespace Lanravia.PermissionsLogType
{
    public enum SessionCookieConfigLogType
    {

        SessionCookieConfig = 0

    }
}
