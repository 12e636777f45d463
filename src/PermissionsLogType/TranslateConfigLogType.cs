/*
 * TranslateConfig is 0, serving as both lone member and default.
 */
namespace Lanravia.PermissionsLogType
{
    public enum TranslateConfigLogType
    {
         TranslateConfig=0
    }
}
