/*
 * EmailParamConfig is 0, making it what an unset field of this type holds.
 */
namespace Lanravia.PermissionsLogType
{
    public enum EmailParamConfigLogType
    {
        EmailParamConfig = 0
    }
}
