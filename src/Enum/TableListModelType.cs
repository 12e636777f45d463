/*
 * Table list model kinds, Text variants then Int, Long and Double variants, 0 to 8.
 */
namespace Lanravia.Enum
{
    public enum TableListModelType
    {
        Text,
        Text20,
        Text100,
        Text200,
        Int,
        Long,
        Double,
        Double1,
        Double2
    }
}
