/*
 * Tip message kinds, None being 0, then Info, Error and Success.
 */
namespace Lanravia.Enum
{
    public enum PrintTipsType
    {
        None,
        Info,
        Error,
        Success
    }
}
