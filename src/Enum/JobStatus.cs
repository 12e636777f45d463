/*
 * Job run state; Stop is 0, so an unset value means stopped.
 */
namespace Lanravia.Enum
{
    public enum JobStatus
    {
        Stop,
        Start
    }
}
