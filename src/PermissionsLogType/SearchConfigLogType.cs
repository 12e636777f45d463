/*
 * SearchConfig is 0, this enum's only member and its default value.
 */
namespace Lanravia.PermissionsLogType
{
    public enum SearchConfigLogType
    {

        SearchConfig = 0
    }
}
