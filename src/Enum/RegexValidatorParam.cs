/*
 * Flag sets built from the letters g, i and m, plus n, numbered 0 to 7.
 */
namespace Lanravia.Enum
{
    public enum RegexValidatorParam
    {
        g,
        i,
        m,
        gi,
        gm,
        im,
        gim,
        n
    }
}
