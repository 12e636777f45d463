/*
 * Text model kinds for table rows, Text 0 through Text200 3.
 */
namespace Lanravia.Enum
{
    public enum TableRowListModelType
    {
        Text,
        Text20,
        Text100,
        Text200
    }
}
