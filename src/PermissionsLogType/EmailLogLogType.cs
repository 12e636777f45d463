/*
 * Only member EmailLog equals 0, so it is also this enum's default value.
 */
namespace Lanravia.PermissionsLogType
{
    public enum EmailLogLogType
    {
        EmailLog = 0
    }
}
