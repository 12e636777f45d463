/*
 * Spreadsheet formats csv, xls and xlsx, with implicit values 0 to 2.
 */
namespace Lanravia.Enum
{
    public enum ExcelType
    {
        csv,
        xls,
        xlsx
    }
}
