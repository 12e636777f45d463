/*
 * Converts one cell value, given its row number and column name, to TValue.
 */
namespace Lanravia.DataImport
{
    public delegate TValue DataTableToModelOptionDataToRightValue<TValue>(int rowNumber, string columnName, object val);
}
