/*
 * One log type, SimplifiedAndTraditionalConversionList, explicitly valued 8.
 */
namespace Lanravia.PermissionsLogType
{
    public enum SimplifiedAndTraditionalConversionLogType
    {
        SimplifiedAndTraditionalConversionList = 8
    }
}
