/*
 * JobOperateLogList carries value 8; converting 0 to this type yields no named member.
 */
namespace Lanravia.PermissionsLogType
{
    public enum JobOperateLogLogType
    {
        JobOperateLogList = 8
    }
}
