/*
 * WebInfoChannelTypeList is fixed at 1000, the lone value here.
 */
namespace Lanravia.PermissionsLogType
{
    public enum WebInfoChannelTypeListLogType
    {
         WebInfoChannelTypeList=1000
    }
}
