/*
 * Converts a cell to TValue, taking an isRequried flag and reporting problems through the ref
 * error string.
 */
namespace Lanravia.DataImport
{
    public delegate TValue DataTableToModelOptionDataToValue<TValue>(int rowNumber, string columnName, object val, bool isRequried, ref string error);
}
