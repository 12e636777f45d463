/*
 * SmsTemplate equals 0 and is what an unassigned value of this type holds.
 */
namespace Lanravia.PermissionsLogType
{
    public enum SmsTemplateLogType
    {
        SmsTemplate = 0
    }
}
