/*
 * Character sets for verification codes: Number 0 to Chinese 3.
 */
namespace Lanravia.Enum
{
    public enum VerificationCodeChar
    {
        Number,
        Letter,
        NumberLetter,
        Chinese
    }
}
