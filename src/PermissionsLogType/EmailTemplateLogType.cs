/*
 * Single log type EmailTemplate at 0, doubling as the enum's default.
 */
namespace Lanravia.PermissionsLogType
{
    public enum EmailTemplateLogType
    {
        EmailTemplate = 0
    }
}
