/*
 * SearchKeysList is 1, so the zero default of this enum names no member.
 */
namespace Lanravia.PermissionsLogType
{
    public enum SearchKeysLogType
    {
        SearchKeysList = 1
    }
}
