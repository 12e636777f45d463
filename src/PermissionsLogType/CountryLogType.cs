/*
 * Defines CountryList as log type 3, the only member of this enum.
 */
namespace Lanravia.PermissionsLogType
{
    public enum CountryLogType
    {
        CountryList = 3
    }
}
