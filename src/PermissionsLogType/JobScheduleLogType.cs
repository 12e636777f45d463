/*
 * One log type, JobScheduleList, explicitly 8 so its number never shifts with member order.
 */
namespace Lanravia.PermissionsLogType
{
    public enum JobScheduleLogType
    {
        JobScheduleList = 8
    }
}
