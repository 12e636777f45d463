/*
 * LinkUrl301ToOtherList, the single member, carries the explicit value 8.
 */
namespace Lanravia.PermissionsLogType
{
    public enum LinkUrl301ToOtherLogType
    {
        LinkUrl301ToOtherList = 8
    }
}
