/*
 * Converts a cell to TValue and returns that value paired with a string.
 */
namespace Lanravia.DataImport
{
    public delegate (TValue, string) DataTableToModelOptionDataToValueSimple<TValue>(int rowNumber, string columnName, object val);
}
