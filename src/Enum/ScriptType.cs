/*
 * Script or style inclusion kinds, javascript 0 through javacontent 5.
 */
namespace Lanravia.Enum
{
    public enum ScriptType
    {
        javascript,
        css,
        ifltie9javascript,
        ifie6javascript,
        ifltie8javascript,
        javacontent
    }
}
