/*
 * Single log type CityList with explicit value 3; a zero default matches no member.
 */
namespace Lanravia.PermissionsLogType
{
    public enum CityLogType
    {
        CityList = 3
    }
}
