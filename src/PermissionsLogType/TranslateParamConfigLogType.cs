/*
 * TranslateParamConfig carries 1000; default(TranslateParamConfigLogType) is 0 and unnamed.
 */
namespace Lanravia.PermissionsLogType
{
    public enum TranslateParamConfigLogType
    {
         TranslateParamConfig=1000
    }
}
