/*
 * ProvinceList carries value 3, matching AreaList, CityList and CountryList.
 */
namespace Lanravia.PermissionsLogType
{
    public enum ProvinceLogType
    {
        ProvinceList = 3
    }
}
