/*
 * How a field parameter is supplied: placeholder, value, or SQL, 0 to 2.
 */
namespace Lanravia.Enum
{
    public enum DataFieldParamAs
    {
        FieldPlaceholder,
        Value,
        SQL
    }
}
