/*
 * Single log type ChannelConfig, fixed at 1000 so reordering members cannot change it.
 */
namespace Lanravia.PermissionsLogType
{
    public enum ChannelConfigLogType
    {
        ChannelConfig = 1000
    }
}
