/*
 * Sole log type DataImportLog, valued 8; default(DataImportLogLogType) is 0 and unnamed.
 */
namespace Lanravia.PermissionsLogType
{
    public enum DataImportLogLogType
    {
        DataImportLog = 8
    }
}
