/*
 * UrlSubmitConfig equals 0, so an unset value of this type reads as it.
 */
namespace Lanravia.PermissionsLogType
{
    public enum UrlSubmitConfigLogType
    {

        UrlSubmitConfig = 0
    }
}
