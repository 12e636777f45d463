/*
 * Declares WebInfo as log type 1000, the single member of this enum.
 */
namespace Lanravia.PermissionsLogType
{
    public enum WebInfoLogType
    {
         WebInfo=1000
    }
}
