/*
 * KindTemplateList is log type 3, the single value this enum names.
 */
namespace Lanravia.PermissionsLogType
{
    public enum KindTemplateLogType
    {
        KindTemplateList = 3
    }
}
