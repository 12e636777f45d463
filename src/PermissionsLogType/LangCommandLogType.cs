/*
 * Single log type LangCommandList, set explicitly to 8; the zero default is unnamed.
 */
namespace Lanravia.PermissionsLogType
{
    public enum LangCommandLogType
    {
        LangCommandList = 8
    }
}
