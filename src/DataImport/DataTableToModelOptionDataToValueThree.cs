/*
 * Converts a cell to TValue from row, column, value and isRequried, returning value and string.
 */
namespace Lanravia.DataImport
{
    public delegate (TValue, string) DataTableToModelOptionDataToValueThree<TValue>(int rowNumber, string columnName, object val, bool isRequried);
}
