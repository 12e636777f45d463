/*
 * Execution kinds: ExecuteNonQuery is 0, then a scalar as long or object.
 */
namespace Lanravia.Enum
{
    public enum DataExeOption
    {
        ExecuteNonQuery = 0,
        ExecuteScalarLong = 1,
        ExecuteScalarObject = 2,
    }
}
