/*
 * Holds only LanguageInfoList, value 8; ToString on an unset value gives "0".
 */
namespace Lanravia.PermissionsLogType
{
    public enum LanguageInfoLogType
    {
        LanguageInfoList = 8
    }
}
