/*
 * Whether a regex is given as Enum, 0, or String, 1.
 */
namespace Lanravia.Enum
{
    public enum RegexValidatorDataType
    {
        Enum,
        String
    }
}
