/*
 * Function modes with explicit values, String 0 through CheckTableList 3.
 */
namespace Lanravia.Enum
{
    public enum FunMode
    {
        String = 0,
        Dictionary = 1,
        ChosenDisableList = 2,
        CheckTableList = 3
    }
}
