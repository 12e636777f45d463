/*
 * Job operation outcome: Success is 0 and the default, Error is 1.
 */
namespace Lanravia.Enum
{
    public enum JobOperateStatus
    {
        Success,
        Error
    }
}
