/*
 * SmsParamConfig pinned at 1000, the only value defined for this enum.
 */
namespace Lanravia.PermissionsLogType
{
    public enum SmsParamConfigLogType
    {
        SmsParamConfig = 1000
    }
}
