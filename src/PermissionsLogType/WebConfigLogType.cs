/*
 * WebConfig at 0 is the sole member and the enum's default.
 */
namespace Lanravia.PermissionsLogType
{
    public enum WebConfigLogType
    {

        WebConfig = 0
    }
}
