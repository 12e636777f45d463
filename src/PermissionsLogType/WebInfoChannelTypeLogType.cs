/*
 * WebInfoChannelType holds the explicit value 1000 as its only member.
 */
namespace Lanravia.PermissionsLogType
{
    public enum WebInfoChannelTypeLogType
    {
        WebInfoChannelType = 1000
    }
}
