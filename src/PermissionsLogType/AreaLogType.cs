/*
 * One log type, AreaList, explicitly numbered 3, the same number CityList and CountryList use.
 */
namespace Lanravia.PermissionsLogType
{
    public enum AreaLogType
    {
        AreaList = 3
    }
}
