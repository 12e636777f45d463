/*
 * LangPackCollectList is fixed at 8; any other integer cast to this type is unnamed.
 */
namespace Lanravia.PermissionsLogType
{
    public enum LangPackCollectLogType
    {
        LangPackCollectList = 8
    }
}
