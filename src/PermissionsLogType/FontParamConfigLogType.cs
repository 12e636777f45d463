/*
 * FontParamConfig, numbered 0, is both the only member and the default.
 */
namespace Lanravia.PermissionsLogType
{
    public enum FontParamConfigLogType
    {
        FontParamConfig = 0
    }
}
